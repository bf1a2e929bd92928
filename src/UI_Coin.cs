/*
 * Coin label reachable through a static instance; it shows 0 at start and changes only when
 * UpdateCoin or SetUICoin is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Coin : MonoBehaviour
{
    public static UI_Coin instance;
    public Text txt_numCoin;
    private void Awake() {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        txt_numCoin.text = "0";
    }

    public void UpdateCoin()
    {
        txt_numCoin.text = DataScript.coin.ToString();
    }

    public void SetUICoin(int coin){
        txt_numCoin.text = GameController.Instance.currentCoin.ToString();
    }
}
