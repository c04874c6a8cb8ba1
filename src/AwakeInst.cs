using UnityEngine;

/// <summary>
/// On CanvasGame in the race scene: holds the player's cars, one per vehicle, and leaves only the
/// selected one active, so the scene's lookups find the player's car.
/// </summary>
public class AwakeInst : MonoBehaviour
{
    public static AwakeInst Instance;

    public GameObject[] Cars;
    public RCCCarControllerV2[] CarsRCC;
    [Tooltip("Seconds out of the car after a fall into water")]
    public float outOfCarTime = 3.0f;

    void Awake()
    {
        Instance = this;
        for (int i = 0; i < Cars.Length; i++)
        {
            Cars[i].SetActive(i == Global.TrainSelect);
        }
    }

    // Takes the player out of the car; CheckpointReached.Update puts it back when outofcartimer runs
    // out.
    public void OnOfCar()
    {
        CheckpointReached car = Cars[Global.TrainSelect].GetComponent<CheckpointReached>();
        car.outofcar = true;
        car.outofcartimer = outOfCarTime;
        car.cams[0].gameObject.SetActive(false);
        car.cams[1].gameObject.SetActive(true);
        CarsRCC[Global.TrainSelect].enabled = false;
        CarsRCC[Global.TrainSelect].rigid.drag = 100.0f;
    }
}
