using UnityEngine;

public class ControlTimeScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// A time scale of 0 freezes scaled time; ResumeTime restores normal speed of 1.
    /// </summary>
    public void StopTime()
    {
        Time.timeScale = 0;
    }

    public void ResumeTime()
    {
        Time.timeScale = 1;
    }
}
