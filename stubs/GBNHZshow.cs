// Stand-in for the ad service, an outside script that can't be had here: it logs that an ad is
// shown; nothing is fetched.
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    static GBNHZshow _instance;

    public static GBNHZshow Instance
    {
        get
        {
            if (_instance == null) _instance = GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>();
            return _instance;
        }
    }

    public void Show()
    {
        Debug.Log("Ad shown");
    }

    public void ShowNow()
    {
        Debug.Log("Ad shown now");
    }
}
