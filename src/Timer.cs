/*
 * Accumulates Time.deltaTime each frame and shows elapsed time as minutes, seconds and a fraction,
 * e.g. "01.05.42".
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour {
	public string timer;
	public Text timerLeft;
	private float milsec;
	private float sec;
	private int min;
    public bool OnOffCar;
	// Use this for initialization
	void Start () {
		milsec = 0;
		sec = 0;
		min = 0;
	}
	
	// Update is called once per frame
	void Update () {
		milsec += Time.deltaTime;
		// The fraction resets to 0 once it reaches 0.99, dropping any excess.
		if (milsec >= .99f){
			milsec =0;
			sec += 1;
		}
		if (sec >=60 ){
			sec = 0;
			min += 1;
		}
		timer = min.ToString("00")+"."+sec.ToString("00")+milsec.ToString(".00");
		timerLeft.text = timer;
	}
}
