/*
 * Shared spawn settings reached through a lazily cached Instance: the cap maxCol, the running
 * count ColFromOthers, and the spawned prefab.
 */
using UnityEngine;

public class pSpawns : MonoBehaviour
{
	private static pSpawns _instance;

	public int maxCol = 60;
	public int ColFromOthers = 0;

	public GameObject goZombies;

	public static pSpawns Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<pSpawns>();
			}
			return _instance;
		}
	}
}
