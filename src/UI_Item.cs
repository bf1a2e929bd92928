/*
 * Item-count label reachable through a static instance, showing DataScript.item at start and again
 * whenever UpdateItem is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Item : MonoBehaviour
{
    public static UI_Item instance;
    public Text txt_numItem;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        txt_numItem.text = DataScript.item.ToString();
    }

    public void UpdateItem()
    {
        txt_numItem.text = DataScript.item.ToString();
    }

}
