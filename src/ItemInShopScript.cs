using UnityEngine;
using UnityEngine.UI;
public class ItemInShopScript : MonoBehaviour
{
    public Text numItem;

    // Use this for initialization
    void Start()
    {
        numItem.text = DataScript.item.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so changes to DataScript.item show up without a call.
        numItem.text = DataScript.item.ToString();
    }
}
