using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select button. It shows stars or the lock from the saved levelStars value, and it buys or
/// starts its level.
/// </summary>
public class tgLevelBtn : MonoBehaviour {

    public int nLevel;
    public Text text; // Text UI

    public Sprite imgBtn;
    public Sprite imgBtnLocked;

    public GameObject[] stars; // stars objects
    public GameObject[] starsLocked; // stars objects

    public Text bestTime; // лучшее время данного уровня
    public bool isLocked;
    public int Cost;

    public TrainSelect trainSelect;

    // функция загрузки уровня
    public void btnLoadLevel()
    {
        // проверка не в турнире ли мы
        if (PlayerPrefs.GetInt("tournament", 0) == 0)
        {
            // проверка закрыт ли уровень
            if (isLocked)
            {
                // проверка хватает ли очков на покупку уровня
                if (trainSelect.scoreadd >= Cost)
                {
                        // Buying only unlocks the level with 0 stars. A second press starts it.
                        trainSelect.UpdateScore(-Cost);
                        PlayerPrefs.SetInt("levelStars" + nLevel.ToString(), 0);
                        SetStars(0);
                        // Refreshes the tournament price, which no longer includes this level.
                        tgGame.Instance.CalculateAllLevelsCost();
                }
            }
            // если уровень открыт
            else
            {
                // Open levels start directly. Neither branch runs while the tournament flag is 1.
                tgGame.Instance.btnLevel(nLevel);
            }
        }
    }
    // функция загрузки уровня
    public void LoadLevel()
    {
        // выключение паузы
        Time.timeScale = 1;
        // сохранения текущего уровня
        PlayerPrefs.SetInt("levelCurrent", nLevel);

        // Loads the scene named Game directly, not strSceneGame.
        Application.LoadLevel("Game");
    }
    // функция установки звезд
    public void SetStars(int n)
    {
        // n is -1 for locked, otherwise 0 to 3 stars. stars and starsLocked need three entries
        // each.
        if (n == -1) // уровень ЗАКРЫТО
        {
            for (int i = 0; i < 3; i++)
            {
                // set lockedButton Sprite
                GetComponent<Image>().sprite = imgBtnLocked;

                // stars locked disable
                starsLocked[i].SetActive(false);
                // stars disable
                stars[i].SetActive(false);
            }
            // A locked button shows the price instead of the level number.
            text.text = string.Empty;
            bestTime.text = "Cost: " + Cost.ToString();
            isLocked = true;
        }
        else         // УРОВЕНЬ OPEN
        {
            // set Button Sprite
            GetComponent<Image>().sprite = imgBtn;
            
            // Hides the first n locked-star icons and every star from n up. For n 2, that is
            // starsLocked 0 and 1, and stars 2.
            for (int i = 0; i <= n - 1; i++)
            {
                // stars locked disable
                starsLocked[i].SetActive(false);
            }
            for (int i = n; i < 3; i++)
            {
                stars[i].SetActive(false); // stars disable
            }
            text.text = nLevel.ToString(); // show level number
            isLocked = false;

            // проверка лучший ли это результат
            if (n == 0)
            {
                // With no stars earned, all three locked icons are shown and no best time exists
                // yet.
                for (int i = 0; i < 3; i++)
                {
                    // stars locked disable
                    starsLocked[i].SetActive(true);
                }
                bestTime.text = "Best: N/A";
            }
            else
            { 
                 bestTime.text = PlayerPrefs.GetString("bestTimeText" + nLevel);
            }
        }
    }
}
