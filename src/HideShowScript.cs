/*
 * Toggles its own GameObject's active state through public Hide and Show methods; OnEnable holds
 * no code.
 */
using UnityEngine;

public class HideShowScript : MonoBehaviour
{

    public void Hide() {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        
        
    }

    public void Show() {
        gameObject.SetActive(true);
    }
}
