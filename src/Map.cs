using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Minimap: moves the background against the player and places markers on it in the same map space.
/// </summary>
public class Map : MonoBehaviour
{
	private static Map _instance;
	// множители координат
	public float Kx;
	public float Ky;
	// смещения
	public float Dx;
	public float Dy;
	// для радара квадратного
	public float RadarSqrRadius;
	// для радара круглого
	public float CircleRadarRadius;
	// трансформ игрока
	public Transform Player;
	// маркер игрока
	public RectTransform PlayersMark;
	// бэкграунд карты
	public RectTransform BackGround;

	// список бэкграундов
	public Sprite[] allBackGrounds;

	public Sprite finishSprite;

	//Class ObjectOnTheMap
	[System.Serializable] 
	public class ObjectOnTheMap
	{
		public GameObject MapGO;
		public RectTransform MapTr;

		public GameObject WorldGO;
		public Transform WorldTr;
	}

	[Header ("Prefab")]
	// метка объекта
	public GameObject objOnMap;

	[Header ("Objects")]

	// объекты на карте
	public List<ObjectOnTheMap> objectsOnTheMap;

	public static Map Instance 
	{ 
		get
		{ 
			if ( _instance == null ) 
			{ 
				_instance = FindObjectOfType<Map>(); 
			} 
			return _instance; 
		}
	}


	// добавление объекта на карту
	public void AddNew(GameObject _worldGO, Sprite _sprite)
	{
		ObjectOnTheMap TempObj = new ObjectOnTheMap();

		TempObj.WorldGO = _worldGO;
		TempObj.WorldTr = _worldGO.transform;

		// динамическое создание метки объекта
		TempObj.MapGO = Instantiate (objOnMap);

		// dРасположение Трансформа
		TempObj.MapTr = TempObj.MapGO.GetComponent<RectTransform>();

		//Добавление в вилкл иерархии
		TempObj.MapTr.SetParent (BackGround.transform);

		//смена спрайта
		TempObj.MapGO.GetComponent<Image> ().sprite = _sprite;

		// List order is update order, and AddNew has no duplicate check, so adding one object
		// twice gives two markers.
		objectsOnTheMap.Add(TempObj);
	}
	// удаление объекта с карты
	public void Remove(GameObject _worldGO)
	{
		for (int i = 0; i < objectsOnTheMap.Count; i++) 
		{
			if (objectsOnTheMap [i].WorldGO == _worldGO) 
			{
				Destroy (objectsOnTheMap [i].MapGO);
				objectsOnTheMap.RemoveAt (i);
				// Pushing i past Count ends the loop at the first match, so only one entry per
				// world object is removed.
				i = objectsOnTheMap.Count + 10;
			}
		}
	}
	// иниц
	void Start()
	{
		// Start runs before the first Update, so Player is set before Update reads it.
		Player = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
		//добавление  метки финиша 
		AddNew (GameObject.Find ("finish"), finishSprite);
	}
	// обновл
	void Update()
	{
		// moving of map
		// смешение карты относительно игрока (в реальности смещение игрока относительно карты)
		BackGround.anchoredPosition = new Vector2(Player.position.x * - Kx - Dx, Player.position.z * -Ky - Dy);
		// rotationg indicator of player
		PlayersMark.transform.eulerAngles = new Vector3 (0, 0, -Player.eulerAngles.y);
		// реализация показа оьъкта(метки) нп карте
		// перебор списка объектов и расчет их положения на карте относительно игрока
		for(int i = 0; i < objectsOnTheMap.Count; i++) 
		{
			// A marker sits at world x,z times Kx,Ky plus Dx,Dy, and the background uses the
			// negated form, so the player stays at the centre. With Kx 0.5, Dx 10 and x 100, the
			// marker gets 60 and the background -60.
			ObjectOnTheMap tempObj = objectsOnTheMap[i];
			// положение
			tempObj.MapTr.anchoredPosition = new Vector2 (tempObj.WorldTr.position.x * Kx + Dx, tempObj.WorldTr.position.z * Ky + Dy);
			// поворот метки
			tempObj.MapTr.transform.localEulerAngles = new Vector3 (0, 0, - tempObj.WorldTr.eulerAngles.y);
		}
	}

}
