/*
 * Locks the camera's y, z and rotation to their values at Awake, so only its x position can change
 * from frame to frame.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    private Vector3 position;
    private Quaternion rotation;
	// Use this for initialization
	void Awake () {
        position = transform.position;
        rotation = transform.rotation;
	}
    void LateUpdate() {

        transform.position = new Vector3(transform.position.x, position.y, position.z);
        transform.rotation = rotation;
    }
}
