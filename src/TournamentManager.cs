using UnityEngine;
using UnityEngine.UI; // UI Unity

/// <summary>
/// Shows tournament progress from the saved level index 0 to 5. Any value above 5 means the
/// tournament is won.
/// </summary>
public class TournamentManager : MonoBehaviour
{
    [Header("Map")]
    public RectTransform[] tournamentProgressLevels; // RectTransform меток 6 уровней
    public RectTransform tournamentCurrentLevelMark; // RectTransform текущей метки

    private int currentTournamentLevel; // по PlayerPrefs текущий уровень турнира

    [Header("Buttons")]
    public Button buttStartNew; // кнопка начала нового турнира
    public Button buttContinue; // кнопка продолжить турнир

    [Header("Popups")]
    public GameObject areYouSure; // попап точно ли хотите начать сначала
    public GameObject areYouSure1;
    public GameObject youWinTournament; // попап получить 3000 score 

    // при активности объекта
    void OnEnable()
    {
        // достать текущий уровень
        currentTournamentLevel = PlayerPrefs.GetInt("currentTournamentLevel");
        // проверка командано
        if (currentTournamentLevel > 5)
        {
            youWinTournament.SetActive(true);
        }
        else
        {
            // Index 0 to 5 picks the mark, so tournamentProgressLevels needs at least six entries.
            tournamentCurrentLevelMark.anchoredPosition = tournamentProgressLevels[currentTournamentLevel].anchoredPosition;

            // Level 0 means no progress to continue, so Continue is disabled.
            if (currentTournamentLevel == 0)
            {
                buttContinue.interactable = false;
            }
            else
            {
                buttContinue.interactable = true;
            }
        }
    }

    // получение награды
    public void BTN_GetAReward()
    {
		// Adds 3000 to the saved Score, shows it, and writes it back.
		TrainSelect.Instance.scoreadd = PlayerPrefs.GetInt ("Score") + 3000;
		TrainSelect.Instance.Score.text = TrainSelect.Instance.scoreadd.ToString();
		PlayerPrefs.SetInt ("Score", TrainSelect.Instance.scoreadd);
		LANRIDORFlurry.Instance.pSetEventStr ("Tournament finished");

    }

    // кнопка начать турнир сначала
    public void BTN_StartNew()
    {
        // проверка начат ли он
        if (currentTournamentLevel == 0)
        {
            StartRace();
        }
        else
        {
            // Restarting a tournament in progress goes through the confirmation popup.
            areYouSure.SetActive(true);
        }
    }

    // кнопка попапа точно ли хотите начать сначала
    public void BTN_YesIAmSure()
    {
        // установка начального уровня в 0
        currentTournamentLevel = 0;
        PlayerPrefs.SetInt("currentTournamentLevel", 0);
        StartRace();
    }

    // запуск уровня
    public void StartRace()
    {
        // Saved tournament levels start at 0 and level numbers start at 1, so index 2 starts level
        // 3.
        tgGame.Instance.btnLevel(currentTournamentLevel + 1); // is a levels generation code, it is not correct level settings
    }

    // update 
    void Update()
    {

    }
}
