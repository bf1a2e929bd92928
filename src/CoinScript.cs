using UnityEngine;
using UnityEngine.UI;

public class CoinScript : MonoBehaviour
{
    public Text numCoin;
    // Use this for initialization
    void Start()
    {
        // GetInt gives 0 while "Coin" is not yet stored.
        numCoin.text = PlayerPrefs.GetInt("Coin").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so any write to the pref shows up here.
        numCoin.text = PlayerPrefs.GetInt("Coin").ToString();
    }
}
