using UnityEngine;

public class DestroyRagdoll : MonoBehaviour
{
    public RCCCarControllerV2[] Targets;

    public Transform player;

    // Use this for initialization
    void Start()
    {
        player = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Leaving the 100-unit radius frees one slot in the shared spawn count, so the spawners
        // can create another.
        if ((player.position - transform.position).magnitude > 100)
        {
            pSpawns.Instance.ColFromOthers--;
            Destroy(gameObject);
        }
    }
}
