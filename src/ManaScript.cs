using UnityEngine;
using UnityEngine.UI;
public class ManaScript : MonoBehaviour
{
    public Text numMana;

    // Use this for initialization
    void Start()
    {
        numMana.text = DataScript.Instance.GetNumItemMana().ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so the count follows DataScript without a callback.
        numMana.text = DataScript.Instance.GetNumItemMana().ToString();
    }
}
