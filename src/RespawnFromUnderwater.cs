/*
 * Each frame, checks the car's height; once it drops below 10.5, moves the car 4 units above the
 * nearest waypoint from its checkpoint component and stops it.
 */
using UnityEngine;

public class RespawnFromUnderwater : MonoBehaviour {

	Transform[] wps;

	float WaterHeight = 10.5f;
	
	void Update () {
	
		if(transform.position.y < WaterHeight)
		{
			RespawnAtNearestWP();
		}
	}

	void RespawnAtNearestWP()
	{
		if (GetComponent<CheckpointReached>()) {
			wps = GetComponent<CheckpointReached>().Targets; 
		} 

		else
		{
			wps = GetComponent<AICheckpointReached>().Targets; 
		}

		int nb = 0;
		float distance = 10000000;
		for(int i =0; i< wps.Length; i++)
		{
			// Squared distance is enough to pick the nearest; on a tie, the earlier waypoint is
			// kept.
			float dist = (transform.position - wps[i].position).sqrMagnitude;
			if(dist < distance)
			{
				distance= dist;
				nb = i;
			}
		}
		
		transform.position = wps[nb].position + Vector3.up * 4;
		GetComponent<RCCCarControllerV2> ().Braking ();
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
	}
}
