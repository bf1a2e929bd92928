/*
 * Wraps 2D raycasting behind a global instance: DetectedCollision returns every collider hit along
 * a ray, and DrawRay draws that ray in red in the editor.
 */
using UnityEngine;

public class DetectorCollision : MonoBehaviour
{
    RaycastHit2D[] hits;
    public static DetectorCollision Instance;
    void Awake() {
        Instance = this;
    }

    public void DrawRay(Vector2 rayOrigion, Vector2 rayDirection, float length) {

        Debug.DrawRay(rayOrigion, rayDirection * length, Color.red);
    }

    public RaycastHit2D[] DetectedCollision(Vector2 origion, Vector2 direction, float rayLength) {

         return Physics2D.RaycastAll(origion, direction, rayLength);
    }
}
