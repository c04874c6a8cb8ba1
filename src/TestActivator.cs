/*
 * Deactivates every GameObject listed in testGameObjects once, when the component starts.
 */
using UnityEngine;

public class TestActivator : MonoBehaviour
{
    [SerializeField]
    private GameObject[] testGameObjects;

	void Start ()
    {
        foreach(var go in testGameObjects)
        {
            go.SetActive(false);
        }
	}
	
}
