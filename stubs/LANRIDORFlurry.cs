// Stand-in for the analytics service, an outside script that can't be had here: it logs each event;
// nothing is sent.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
    static LANRIDORFlurry _instance;

    public static LANRIDORFlurry Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<LANRIDORFlurry>();
            return _instance;
        }
    }

    public void pSetEventStr(string eventName)
    {
        Debug.Log("Event: " + eventName);
    }
}
