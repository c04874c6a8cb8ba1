/*
 * Process-wide static state shared across scenes: the selected ship index, score, current level
 * and the table of ship stat records that TrainSelect fills.
 */
using UnityEngine;

public static class Global
{
	public static float DAMAGEPlayer;
	public static bool reverse = false;
	public static bool right = false;
	public static int TrainSelect = 0;
	public static int Score = 0;
	public struct Ship
	{
		public string name;
		public float spent;
		public float health;
		public float speed;
		public float rotationspeed;
	
		public float damage;
		public float range;
		public float boom;
		public float accuracy;
		public int canon;
		public float bullettime;

		public float maxHealth;
		public float maxSpeed;
		public float maxRotationSpeed;
		public float maxCanon;
		public float maxRange;
	}
	public static int currentLVL=0;
	/// <summary>
	/// Fixed at eight entries; TrainSelect.loadShip writes indices 0 to 7.
	/// </summary>
	public static Ship[] ships = new Ship[8];
}
