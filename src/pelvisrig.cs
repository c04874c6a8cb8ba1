/*
 * Once the Rigidbody's speed reaches 20, each frame zeroes its velocity and sets its drag to
 * 100000.
 */
using UnityEngine;

public class pelvisrig : MonoBehaviour
{
	private Rigidbody rg;
	private Vector3 vel;
	
	public float magn;
	void Start ()
	{
		rg = GetComponent<Rigidbody> ();
		vel = rg.velocity;
	}
	
	void Update ()
	{
		vel = rg.velocity;
		
		magn = vel.magnitude;
		
		if (magn >= 20) 
		{
			rg.velocity = rg.velocity *0;
			rg.drag = 100000;
		}
		
	}
}
