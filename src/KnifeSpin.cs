using UnityEngine;

public class KnifeSpin : MonoBehaviour
{
    public int speed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns speed degrees about local Y every frame, so the spin rate follows the frame rate.
        transform.Rotate(new Vector3(0, speed, 0));
    }
}
