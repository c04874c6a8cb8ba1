using UnityEngine;

/// <summary>
/// Spawns one copy of All each time this component starts, so reloading the scene adds another
/// copy.
/// </summary>
public class Inst : MonoBehaviour {
public GameObject All;
	// Use this for initialization
	void Start () {
		Instantiate(All);	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
