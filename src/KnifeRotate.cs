using UnityEngine;

public class KnifeRotate : MonoBehaviour
{
    public int speed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns speed degrees about local X every frame, so the spin rate follows the frame rate.
        transform.Rotate(new Vector3(speed, 0, 0));
    }
}
