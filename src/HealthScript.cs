using UnityEngine;
using UnityEngine.UI;
public class HealthScript : MonoBehaviour
{
    public Text numHealth;

    // Use this for initialization
    void Start()
    {
        numHealth.text = DataScript.Instance.GetNumItemHealth().ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so the count follows DataScript without a callback.
        numHealth.text = DataScript.Instance.GetNumItemHealth().ToString();
    }
}
