/*
 * A spawn point that, while time runs and its cooldown t has run out, may create one goZombies
 * instance near itself facing the player car, then waits tdelay seconds; the shared pSpawns count
 * caps spawns across all spawners.
 */
using UnityEngine;

public class pSpawn : MonoBehaviour
{
	public bool on = false;
	public int Col = 0;

	Transform player;

	pSpawns spwns;

	GameObject go;

	float t = 0.0f;
	public float tdelay;

	int ttt = 0;

	float dst1;
	float dst2;
	float dst;

	void Start ()
	{
		Col = 0;
		t = 0;
		dst1 = 50f;
		dst2 = 100f;
		player = RCCCarControllerV2.Instance.transform;

		Destroy (GetComponent<MeshRenderer> ());
	}

	void Update ()
	{
		if (Time.timeScale != 0f) 
		{
			player = RCCCarControllerV2.Instance.transform;
			t -= Time.deltaTime;
			if (t <= 0) {
				t = 0;
			} else {
				on = false;
			}

			if (t == 0) {
				// Distance is measured to a point 15 units ahead of the player; a spawn needs it
				// strictly between 50 and 100, room under maxCol, and a roll below 40 out of 100.
				dst = Vector3.Distance (transform.position, ( player.position + player.forward*15 ));
				if (pSpawns.Instance.maxCol > pSpawns.Instance.ColFromOthers && Random.Range (0, 100) < 40 && dst > dst1 && dst < dst2) {
					float offset = Random.RandomRange(-1.3f, 1.3f);
					go = Instantiate (pSpawns.Instance.goZombies, transform.position + new Vector3 (offset, 0, offset), Quaternion.identity);

					go.transform.LookAt (player);

					on = false;
					t = tdelay;
					Col ++;
					pSpawns.Instance.ColFromOthers ++;
				}
			}


		}

	}
}
