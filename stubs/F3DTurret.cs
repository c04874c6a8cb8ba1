// Stand-in for the turret, an outside script that can't be had here: it holds whether it is firing;
// it aims and shoots nothing.
using UnityEngine;

public class F3DTurret : MonoBehaviour
{
    static F3DTurret _instance;

    public static F3DTurret Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<F3DTurret>();
            return _instance;
        }
    }

    public bool isFiring;
}
