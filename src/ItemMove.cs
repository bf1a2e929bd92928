/*
 * Floats an object two units straight up for 0.3 seconds and then destroys it.
 */
using UnityEngine;

public class ItemMove : MonoBehaviour
{
    public float moveSpeed;
    GameObject gameController;
    public float speed;
    Vector3 targetPoint;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 0.3f);
        targetPoint = new Vector3(transform.position.x,
            transform.position.y + 2, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        // At speed 5 it covers only 1.5 of the 2 units before being destroyed.
        transform.position = Vector3.MoveTowards(transform.position, targetPoint
            , Time.deltaTime * speed);
    }
}
