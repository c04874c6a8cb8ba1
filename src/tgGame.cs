/*
 * Runs the game's menus and level flow from one scene object, found through a lazily cached
 * Instance. Progress lives in PlayerPrefs: levelStars{n} holds -1 for a locked level and a star
 * count otherwise, levelCurrent holds the chosen level, tournament holds a 0/1 flag, and there are
 * also scores, sound and best-time keys. Menu buttons call the btn methods, which toggle popups,
 * set Time.timeScale and load scenes, while Win, Lose and the buy methods act during play. Awake
 * seeds the defaults through PlayerLoadPrefs, and Update advances the level timer only while time
 * is running.
 */
using UnityEngine;
using UnityEngine.UI; // UI

public class tgGame : MonoBehaviour
{
	// singleton
	private static tgGame _instance;
	public static tgGame Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<tgGame>();
			}
			return _instance;
		}
	}
    
    /// <summary>
    /// levelMax is written to the levelMax pref on every Awake, bounds the level loops, and decides
    /// in Win whether the next-level button is shown.
    /// </summary>
    [Header ("Game Params")]
    [Tooltip("Количество уровней")]
    public int levelMax = 6; // текущий макс уровень
    public int maxunlockedlevel = 1;

    [Header ("Scenes Name")]
    public string strSceneMainMenu;
    public string strSceneGame;

	public GameObject ragdoll;

	/// <summary>
	/// Ammo count shown in bulletnumbertext; buyAmmo adds to it.
	/// </summary>
	public int bulletnum = 0;
	public Text bulletnumbertext;
	public Text scoretext;

    /// <summary>
    /// Points earned in the current scene; Win and Save add them to the stored scores total, and
    /// buyAmmo and buyHP spend from it.
    /// </summary>
    [Tooltip("Количество очков в текущей сцене")]
    public int scoresOnCurrentLevel;
    /// <summary>
    /// SaveBestTime compares this with the stored best; time spent paused or in the shop is not
    /// counted.
    /// </summary>
    [Tooltip("Текущее время в сцене")]
    public float ftimer;
    public Timer timerString;

    private bool isMainMenu;
    private int qwe;
    
	int ind;
	/// <summary>
	/// Each unpaused frame also calls MainMenuUpd, which acts only when isMainMenu is set.
	/// </summary>
	void Update()
    {
        // if game play
        if (Time.timeScale != 0)
        {
            // update timer
            ftimer += Time.deltaTime;
			MainMenuUpd();
        }
    }

    /// <summary>
    /// Resets the per-scene score and seeds or reads PlayerPrefs, so sound volume and level
    /// defaults are in place before Start.
    /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName == strSceneMainMenu)
        {
            Debug.Log("SNDVOL=" + AudioListener.volume);
            MainMenuUpd();
        }
        scoresOnCurrentLevel = 0;
        PlayerLoadPrefs();
    }

	void Start()
    {

    }

	/// <summary>
	/// Counts calls in the ads pref across sessions; on every third call (counts 3, 6, 9 and so on)
	/// GBNHZshow.Instance.ShowNow is invoked.
	/// </summary>
	public void PauseAds()
	{
		ind = PlayerPrefs.GetInt ("ads", 0);
		ind ++;
		PlayerPrefs.SetInt ("ads", ind);
		if (ind % 3 == 0) 
		{
			GBNHZshow.Instance.ShowNow ();
		}
	}
    
	
    // сохранение лучшего времени
    public void SaveBestTime()
    {
        int i = PlayerPrefs.GetInt("levelCurrent");

        // Keys are per level, e.g. bestTime4 for levelCurrent 4; the 9999999 default lets the
        // first recorded time win. The float is what gets compared, and the text from timerString
        // is stored beside it for display.
        float bestTime = PlayerPrefs.GetFloat("bestTime" + i, 9999999);
        
        // проверка лучше ли это время чем сохраненное ранее
        if (ftimer < bestTime)
        {
            // set new best time in level
            PlayerPrefs.SetFloat("bestTime" + i, ftimer);
            PlayerPrefs.SetString("bestTimeText" + i, timerString.timer);
        }
    }
	/// <summary>
	/// Pressing and releasing the mouse on this object's collider starts and stops F3DTurret
	/// firing; both are ignored while time is stopped.
	/// </summary>
	public void OnMouseDown()
	{
		if (Time.timeScale != 0) {
			F3DTurret.Instance.isFiring = true;
		}
	}
     public void OnMouseUp()
	{
		if (Time.timeScale != 0) {
			F3DTurret.Instance.isFiring = false;
		}
	 }	

    // загрузка настроек игрока
    public void PlayerLoadPrefs()
    {
        // проверка является ли текущая загружаемая сцена главным меню
        if (Application.loadedLevelName == strSceneMainMenu)
        { 
            isMainMenu = true; 
        }

        // Rewritten on every load, so the stored value always follows the inspector setting.
        PlayerPrefs.SetInt("levelMax", levelMax);

        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        
        
        // установка по дефолту лучшего времени
        if (!PlayerPrefs.HasKey("scores")) { PlayerPrefs.SetInt("scores", 0);}
        // установка по дефолту текущего уровня
        if (!PlayerPrefs.HasKey("levelCurrent")) { PlayerPrefs.SetInt("levelCurrent", 0); }
       
        // установка по дефолту открытых уровней
        if (!PlayerPrefs.HasKey("levelOpened")) { PlayerPrefs.SetInt("levelOpened", 1);}

        // установка по дефолту кол-ва звезд
        if (!PlayerPrefs.HasKey("levelStars1")) { PlayerPrefs.SetInt("levelStars1", 0); }
        
        // для каждого из открытых уровней
        for (int i = 1; i <= PlayerPrefs.GetInt("levelMax"); i++)
        {
            // проверка был ли начат уровень
            if (!PlayerPrefs.HasKey("levelStars" + i.ToString()))
            {
                // Any level without a key becomes locked (-1). Because levelStars1 was defaulted
                // to 0 just above, on a fresh install level 1 starts open and levels 2 to levelMax
                // start locked.
                PlayerPrefs.SetInt("levelStars" + i.ToString(), -1);
            }
        }
        
        // проверка sound ON
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            // Applies the stored sound flag to the global listener volume; any value other than 1
            // counts as off.
            AudioListener.volume = 1;
            if (Application.loadedLevelName == strSceneMainMenu) { btnSoundSet(PlayerPrefs.GetInt("sound")); }
        }
        // sound OFF
        else
        {
            AudioListener.volume = 0;
			if (Application.loadedLevelName == strSceneMainMenu) { btnSoundSet(PlayerPrefs.GetInt("sound")); }
        }

        for (int i = 0; i < levelMax; i++)
        {
            // Logs each level's stored star value, where -1 means locked.
            Debug.Log (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
        }
        LoadL();
    }
    
    // load scores on level
    public void LoadL()
    {
        // проверка является ли текущая загружаемая сцена справным меню
        if (!isMainMenu)
        {
            // Outside the main menu this only logs levelCurrent; isMainMenu is set by
            // PlayerLoadPrefs, which runs first.
            int i = PlayerPrefs.GetInt("levelCurrent");
            Debug.Log("LVL=" + i);
        }
    }
    
    // load level buttons stars and text
    public void LoadLevelButtons()
    {
        // Pushes each stored star value into its button, with levelBtns[i] reading
        // levelStars{i+1}; levelBtns must hold at least levelMax entries.
        for (int i = 0; i < levelMax; i++)
        {
            levelBtns[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
        }
    }
    
    // Внешние ссылки
    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
	// short key
	public void soundPlay	(string s)
	{
		// Looks the object up by name on every call; that object must exist and carry an
		// AudioSource.
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}

    public void btnQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Cached cost of all locked levels, written only by CalculateAllLevelsCost.
    /// </summary>
    [Header("Other")]
    private int allLevelsCost;
    /// <summary>
    /// Sums Cost over the buttons whose level is still locked (stars below 0). For example, levels
    /// 3 and 5 locked at 500 and 700 give 1200, shown as Tournament Open for 1200; at 0, only the
    /// plain Tournament label stays visible. Does nothing when levelBtns is empty.
    /// </summary>
    public void CalculateAllLevelsCost()
    {
        if (levelBtns.Length > 0)
        {
            allLevelsCost = 0;

            for (int i = 0; i < levelBtns.Length; i++)
            {
                if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) < 0)
                {
                    allLevelsCost += levelBtns[i].Cost;
                }
            }

            if (allLevelsCost == 0)
            {
                tournamentCostText3.text = "Tournament";
                tournamentCostText3.gameObject.SetActive(true);
                moneySign.SetActive(false);
                tournamentCostText2.gameObject.SetActive(false);
                tournamentCostText.gameObject.SetActive(false);
            }
            else
            {
                tournamentCostText3.gameObject.SetActive(false);
                moneySign.SetActive(true);
                tournamentCostText2.gameObject.SetActive(true);
                tournamentCostText.gameObject.SetActive(true);
                tournamentCostText.text = "Tournament Open for ";
                tournamentCostText2.text = allLevelsCost.ToString();
            }
        }
    }

    public Text tournamentCostText;
    public Text tournamentCostText2;
    public Text tournamentCostText3;
    public TrainSelect trainSelect; // windows -- money
    public GameObject moneySign;

    /// <summary>
    /// Relies on allLevelsCost from the last CalculateAllLevelsCost call. With locked levels and
    /// enough score, it spends the total and opens them all at 0 stars; without enough score, only
    /// the refresh at the end runs. With nothing locked, it sets the tournament flag and swaps the
    /// shop popup for the level list.
    /// </summary>
    public void btnStartTournament()
    {
        // если есть закрытые уровни
        if (allLevelsCost > 0)
        {
            // если хватает score на покупку уровней
            if (allLevelsCost <= trainSelect.scoreadd)
            {
                // тратим очки на покупку уровней
                trainSelect.UpdateScore(-allLevelsCost);

                // для каждого уровня проверяем
                for (int i = 0; i < levelBtns.Length; i++)
                {
                    // если уровень закрыт
                    if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) < 0)
                    {
                        PlayerPrefs.SetInt("levelStars" + (i + 1).ToString(), 0);
                    }
                }
            }
        }
        // если нет закрытых уровней
        else
        {
            // уставнока турнира
            PlayerPrefs.SetInt("tournament", 1);
            popupLevels.SetActive(true);
            popupShop.SetActive(false);
        }

        CalculateAllLevelsCost();
        LoadLevelButtons();
    }
	 	
    // запуск меню выбора уровней
    public void btnStart()
    {
		// Clears the tournament flag so level buttons start single levels again;
		// tgLevelBtn.btnLoadLevel ignores clicks while the flag is 1.
		PlayerPrefs.SetInt ("tournament", 0);

        // установка времени в 1
        Time.timeScale = 1;

        // если уровней вообще нет
        if (PlayerPrefs.GetInt("levelMax") == 1)
        { 
            // With levelMax stored as 1 there is no level choice, so level 1 loads straight away.
            PlayerPrefs.SetInt("levelCurrent", 1);
            popupLoading.SetActive(true);
            Application.LoadLevel(strSceneGame);
        }
        // если уровни есть
        else
        {
            // запуск попапа уровней
            btnLevelsOnOff(true);
            // выключение главного меню
            btnMainMenuOnOff(false);
            // запуск кнопок
            LoadLevelButtons();
        }
    }

    // рестарт 
    public void btnRestart()
    {
        // установка времени в 1
        Time.timeScale = 1;

        // Reloads the game scene; levelCurrent is unchanged, so the same level is played again.
        popupLoading.SetActive(true);
        Application.LoadLevel(strSceneGame);
    }

    public void btnNextLevel()
    {
        Debug.Log("<color=yellow><b>Level "+ (PlayerPrefs.GetInt("levelCurrent") + 1) +" is Loaded</b></color>" ); // is a levels generation code, it is not correct level settings
        
        Time.timeScale = 1;
        // Advances levelCurrent by one, then both branches show the loading popup and load build
        // scene index 0.
        PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
        
		if (PlayerPrefs.GetInt ("tournament", 0) == 1) {
			popupLoading.SetActive (true);
			Application.LoadLevel (0);
		} else {
			popupLoading.SetActive (true);
			Application.LoadLevel (0);
		}
    }

    // запуск выбранного уровня
    public void btnLevel(int n)
    {
        Debug.Log("<color=yellow><b>Level " + (n) + " is Loaded</b></color>"); // is a levels generation code, it is not correct level settings

        Time.timeScale = 1;
        // Stores the chosen level for the game scene to read; TournamentManager passes its stage
        // plus one.
        PlayerPrefs.SetInt("levelCurrent", n);
        
        popupLoading.SetActive(true);
        Application.LoadLevel(strSceneGame);
    }

    // выход в главное меню
    public void btnMainMenu(bool clearTournament)
    {
        // currentTournamentLevel is reset only when a tournament is running and clearTournament is
        // true; otherwise the progress is kept.
        if (PlayerPrefs.GetInt("tournament", 0) == 0)
        {
        }
        else if (clearTournament == true)
        {
            // сбрасваем прогресс
            PlayerPrefs.SetInt("currentTournamentLevel", 0);
        }

        Time.timeScale = 1;

        popupLoading.SetActive(true);
        Application.LoadLevel(0);
    }

    public void btnMainMenuToLevels()
    {
    }

    // запуск главного меню
    public void btnMainMenuOnOff(bool b)
    {
        if (b) 
        { 
            popupMainMenu.SetActive(true); 
        }
        else
        {
            popupMainMenu.SetActive(false);
        }
    }

    // запуск меню Опции
    public void btnOptionsOnOff(bool b)
    {
        // The options, levels and main menu popups swap in pairs, so one side of each pair is
        // visible after the call.
        if (b) 
        {
            popupMainMenu.SetActive(false);
            popupOptions.SetActive(true);
        }
        else 
        { 
            popupMainMenu.SetActive(true);
            popupOptions.SetActive(false);
        }
    }

    // запуск или выключение меню выбора уровней
    public void btnLevelsOnOff(bool b)
    {
        if (b) 
        {
            popupMainMenu.SetActive(false);
            popupLevels.SetActive(true);
        }
        else 
        {
            popupMainMenu.SetActive(true);
            popupLevels.SetActive(false);
        }
    }

    // запуск меню pause
    public void btnPauseOnOff(bool b)
    {
        // Pausing hides the main menu and shop and sets timeScale to 0, which also stops ftimer,
        // the turret mouse input and pSpawn spawning; unpausing turns both popups back on.
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupShop.SetActive(false);

            Time.timeScale = 0;
            popupPause.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupShop.SetActive(true);

            Time.timeScale = 1;
            popupPause.SetActive(false);
        }
    }
    
    // запуск меню настроек уровня (магазин)
    public void btnShopOnOff(bool b)
    {
        // Opening the shop stops time the same way; closing it restarts time without touching the
        // pause popup.
        if (b)
        {
            Time.timeScale = 0;
            popupShop.SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            popupShop.SetActive(false);
        }
    }

	/// <summary>
	/// Ends a won level: stops time, adds this scene's score to the stored total, and saves the
	/// star count under levelStars{levelCurrent} so the level buttons show it later.
	/// </summary>
	public void Win()
	{
		popupMainMenu.SetActive (false);
		popupShop.SetActive (false);

		Time.timeScale = 0;
		LANRIDORFlurry.Instance.pSetEventStr ("User Win");
		GameObject.Find ("GBNHZshow").GetComponent<GBNHZshow> ().ShowNow ();

        PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);

        popupWin.SetActive(true); // активация окна win
        // With stars = 2, starsOff 0 and 1 are hidden and starsOn 2 is hidden, leaving two lit
        // stars and one unlit; the second loop assumes three starsOn entries.
        for (int i = 0; i < stars; i++) { starsOff[i].SetActive(false); }
        for (int i = stars; i < 3; i++) { starsOn[i].SetActive(false); } // установка out звезд


        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);

        // если уровень не последний proceed button is show
        if (PlayerPrefs.GetInt("levelCurrent") < levelMax) 
        { 
           // With levelMax 6, levels 1 to 5 show the next-level button and level 6 hides it.
           nextlvl.gameObject.SetActive(true); 
        }
        else
        {          
           // выключение proceed button
           nextlvl.gameObject.SetActive(false); 
        }
	}

	/// <summary>
	/// Stops time and swaps the game popups for the lose popup; unlike Win, it stores no score.
	/// </summary>
	public void Lose()
    {
        Time.timeScale = 0;
        popupMainMenu.SetActive(false);
        popupShop.SetActive(false);
        popupLose.SetActive(true);
	
		LANRIDORFlurry.Instance.pSetEventStr ("User Lose");
        
        GameObject.Find ("GBNHZshow").GetComponent<GBNHZshow> ().ShowNow ();
    }

	/// <summary>
	/// Adds scoresOnCurrentLevel to the stored scores total; the field itself is not cleared.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);
	}
    
    // смена состояния sound
    // вызывается при нажатии кнопки
    public void btnSoundOnOff()
    {
        // проверка sound ON
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
            imgSoundBtn.sprite = spSoundOn;

            AudioListener.volume = 1;
        }
        // sound OFF
        else
        {
            // Any stored value other than 0 lands here and is switched off.
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;

            AudioListener.volume = 0;
        }
    }

    // аргумент 1-(on) или 0-(off)
    public void btnSoundSet(int x)
    {
        // проверка sound ON
        if (x == 1)
        {
            // Only 1 turns sound on; any other argument stores 0 and mutes.
            PlayerPrefs.SetInt("sound", 1);
            AudioListener.volume = 1;
        }
        // sound OFF
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;
            AudioListener.volume = 0;
        }
    }
    
    /// <summary>
    /// On the main menu, brings the stored sound flag into line with the volume actually playing;
    /// for example, volume 0 with the flag at 1 stores 0.
    /// </summary>
    public void MainMenuUpd()
    {
        if (isMainMenu)
        {
            // проверка если звук в главном меню работает но в плеер префс ON
            if (AudioListener.volume == 0 && PlayerPrefs.GetInt("sound") == 1)
            {
                btnSoundSet(0);
            }
            else if (AudioListener.volume > 0 && PlayerPrefs.GetInt("sound") == 0)
            {
                btnSoundSet(1);
            }
        }
    }

    // IMAGES OF SOUND
    [Header("Sound Button Image")]
    public Image imgSoundBtn;
    public Sprite spSoundOn;
    public Sprite spSoundOff;

	public Slider sliderSound;
    // POPUPS

    [Header("Popups")]
	public GameObject popupMainMenu;
    public GameObject popupLevels;
    public GameObject popupOptions;
    public GameObject popupPause;
    
	public GameObject popupTournamentWillBeDeleted;
	public GameObject popupWin;
	public GameObject popupLose;
    public GameObject popupShop;
    public GameObject popupLoading;

    [Header("Level Buttons")]
    public tgLevelBtn[] levelBtns;
    public Button nextlvl;

    [Header("Stars")]
    public int stars;
    public GameObject[] starsOn;
    public GameObject[] starsOff;

        /// <summary>
        /// Spends cost from this scene's score for 100 more bullets and refreshes both labels;
        /// nothing happens if the score is too low.
        /// </summary>
        public void buyAmmo(int cost) {
            if (Instance.scoresOnCurrentLevel >= cost){
                Instance.scoresOnCurrentLevel -= cost;
                Instance.bulletnum += 100;
                Instance.bulletnumbertext.text = Instance.bulletnum.ToString();
                Instance.scoretext.text = "SCORE: " + Instance.scoresOnCurrentLevel.ToString();
	    }
     }
    /// <summary>
    /// Heals 10, capped at 100 (for example, 95 becomes 105 and is clamped to 100), then sets the
    /// first Image under the health bar to health/100 as its fill.
    /// </summary>
    public void buyHP(int cost) {
		if (Instance.scoresOnCurrentLevel >= cost) {
				Instance.scoresOnCurrentLevel -= cost;
				CheckpointReached.Instance.health += 10;
				if(CheckpointReached.Instance.health >= 100)
				   {
				       CheckpointReached.Instance.health = 100;
				   }
				CheckpointReached.Instance.healthbar.GetComponentsInChildren<Image>()[0].fillAmount = CheckpointReached.Instance.health / 100.0f; 
				Instance.scoretext.text = "SCORE: " + Instance.scoresOnCurrentLevel.ToString();
		}

     }

    /// <summary>
    /// These forward the on-screen control buttons to the player car controller.
    /// </summary>
    public void KnopkaWheel()
    {
        RCCCarControllerV2.Instance.KnopkaWheel();
    }

    public void knopkaAccel()
    {
        RCCCarControllerV2.Instance.knopkaAccel();
    }

    public void KnopkaStrelki()
    {
        RCCCarControllerV2.Instance.KnopkaStrelki();
    }
  
}
