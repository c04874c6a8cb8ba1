// Stand-in for the car controller, an outside script that can't be had here: it holds the tuning
// values and control mode that the scripts set and brakes the car; it drives no physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public enum ControlMode { Wheel, Accelerometer, Arrows }

    static RCCCarControllerV2 _instance;

    // The player's car: the first live controller in the scene.
    public static RCCCarControllerV2 Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<RCCCarControllerV2>();
            return _instance;
        }
    }

    public Rigidbody rigid;
    public float maxspeed;
    public float steerAngle;
    public float highspeedsteerAngle;
    public float engineTorque;
    public ControlMode controlMode;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    public void Braking()
    {
        rigid.velocity = Vector3.zero;
    }

    public void KnopkaWheel()
    {
        controlMode = ControlMode.Wheel;
    }

    public void knopkaAccel()
    {
        controlMode = ControlMode.Accelerometer;
    }

    public void KnopkaStrelki()
    {
        controlMode = ControlMode.Arrows;
    }
}
