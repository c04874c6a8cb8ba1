/*
 * Holds shooting values (cooldown, attack timer, range, bullet counts and a press flag) for other
 * code, reachable through a lazily found Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootScript : MonoBehaviour
{
	public float coolDown = 0;
	public float attackTimer = 0;
	private static ShootScript _instance;
	public float Range = 1000;

	public static ShootScript Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ShootScript>();
			}
			return _instance;
		}
	}

	public int bulletnum = 0;
	public int capacity;
	public int bulletInNum;
	public bool onPressed = false;
}
