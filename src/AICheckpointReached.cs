using UnityEngine;

/// <summary>
/// Counts an AI car's checkpoints and laps by the rule that CheckpointReached uses for the player.
/// </summary>
public class AICheckpointReached : MonoBehaviour
{
    public Transform[] Targets;
    public int currentCheckpoint = 0;
    public int laps = 0;
    string[] names;

    void Start()
    {
        Transform checkpoints = GameObject.Find("Checkpoints").transform;
        names = new string[checkpoints.childCount];
        Targets = new Transform[checkpoints.childCount];
        for (int i = 0; i < checkpoints.childCount; i++)
        {
            names[i] = checkpoints.GetChild(i).gameObject.name;
            Targets[i] = checkpoints.GetChild(i);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Entering the finish at the last index ends a lap; other checkpoints count in order.
        if (col.transform.parent.gameObject.name == "finish" && currentCheckpoint == (names.Length - 1))
        {
            laps++;
            currentCheckpoint = 0;
        }
        else if (names[currentCheckpoint] == col.transform.parent.gameObject.name)
        {
            currentCheckpoint++;
        }
    }

    public int CurrentLaps()
    {
        return laps;
    }
}
