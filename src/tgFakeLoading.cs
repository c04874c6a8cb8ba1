using UnityEngine;
using UnityEngine.UI; // UI

public class tgFakeLoading : MonoBehaviour
{
    // Время в секундах, которое будет длиться Загрузка
    public float fakeLoadingTime;
    public float timer;

    void Awake()
    {
        // deltaTime is scaled, so a timeScale of 0 left over from a paused scene would stop the
        // timer.
        Time.timeScale = 1; // установка времени в 1
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer > fakeLoadingTime)
        {
            Application.LoadLevel ("MainMenu");
        }
    }
}
