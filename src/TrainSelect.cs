/*
 * Runs the ship selection and upgrade screen. Start fills Global.ships with base stats, seeds
 * PlayerPrefs on first run, restores the score and the last chosen ship, and then deactivates its
 * own object. Next, Prev and Upd change the shown model and then call mag and play. Those two read
 * the "Svalue" upgrade levels and "store" ownership flags from PlayerPrefs to set sliders, prices
 * and the Buy or Play buttons. BuyShip, buyUP and UpdateScore all read and write the Score held in
 * PlayerPrefs; scoreadd only mirrors it for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelect : MonoBehaviour
{
    /// <summary>
    /// Lazily fetches the object held in tgGame.Instance.trainSelect. Unity's overloaded boolean
    /// check also refetches it after the cached object is destroyed.
    /// </summary>
    public static TrainSelect Instance {
        get {
            if (!_instance) {
                _instance = tgGame.Instance.trainSelect;
            }
            return _instance;
        }
    }

    public int scoreadd;
    public Text Score;
    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;
    public GameObject buttonNext;
    public GameObject buttonPrev;
    public GameObject Play;
    public GameObject PlayTournament;
    public GameObject Buy;
    public Text nameTrain;
    public Text spent;
    public int[] trainmass;
    /// <summary>
    /// Stat i uses sliders[i], buybutton[i], money[i] and cost[i] together. cost is sized from
    /// money, and the loops index buybutton and money up to the length of sliders and of money.
    /// </summary>
    public Slider[] sliders;
    public Text[] money;
    public float[] cost;
    public GameObject[] buybutton;
    public int shipspent;
    public Slider Health;
    public Slider Speed;
    public Slider CountGun;
    public Slider Agility;
    public Slider Hardness;
    public int[] upgrades;
    public bool[] spikes;

    [Header("Menu panels")]
    public GameObject PanelMainMenu;
    public GameObject PanelTournament;

    /// <summary>
    /// Static count of successful upgrade purchases, used to schedule an ad on every third one.
    /// </summary>
    private static int ind;


    /// <summary>
    /// Index of the ship model shown. Next and Prev move it by one, and Upd resets it from
    /// Global.TrainSelect.
    /// </summary>
    public int indexTrain = 0;

    public void Start()
    {
        Time.timeScale = 1;
        for (int j = 0; j < trains.Length; j++)
        {
            trains[j].SetActive(false);
        }
        cost = new float[money.Length];
        trainmass = new int[trains.Length];
        // loadShip must run before firstload, which copies the base stats it writes into
        // PlayerPrefs on first launch.
        loadShip();
        firstload();
        scoreadd = PlayerPrefs.GetInt("Score", 0);
        Score.text = scoreadd.ToString();
        Health.value = Global.ships[0].health;
        Speed.value = Global.ships[0].speed;
        Agility.value = Global.ships[0].rotationspeed;
        CountGun.value = Global.ships[0].canon;
        Hardness.value = Global.ships[0].range;
        trains[0].SetActive(true);
        play();
        mag();
        // After play and mag have set the buttons, this hides the buy button of each maxed stat
        // and every price label.
        for (int i = 0; i < sliders.Length; i++)
        {
            if (sliders[i].value == sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
            }
            money[i].gameObject.SetActive(false);
        }
        Global.TrainSelect = PlayerPrefs.GetInt("CurrentCar", 0);
        // Deactivating the object does not end this method, so the rest of Start still restores
        // the saved ship and tournament panel.
        gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("tournament", 0) == 1)
        {
            PanelMainMenu.SetActive(false);
            PanelTournament.SetActive(true);
        }
        // indexTrain must follow Global.TrainSelect so the next Next or Prev step starts from the
        // saved ship.
        indexTrain = Global.TrainSelect;
        mag();
        play();

        tgGame.Instance.CalculateAllLevelsCost();
    }

    /// <summary>
    /// Despite the name, this reads saved values into Global.ships; keys 0 to 4 map to health,
    /// speed, rotationspeed, canon and range, as firstload seeds them.
    /// </summary>
    public void SaveLocalData()
    {
        for (int i = 0; i < Global.ships.Length; i++)
        {
            Global.ships[i].health = PlayerPrefs.GetFloat("Svalue" + i + "0", 0);
            Global.ships[i].speed = PlayerPrefs.GetFloat("Svalue" + i + "1", 0);
            Global.ships[i].rotationspeed = PlayerPrefs.GetFloat("Svalue" + i + "2", 0);
            // The cannon count is stored as a float and truncated to int on read.
            Global.ships[i].canon = (int)PlayerPrefs.GetFloat("Svalue" + i + "3", 0);
            Global.ships[i].range = PlayerPrefs.GetFloat("Svalue" + i + "4", 0);
        }
    }

    private void LoadData()
    {
        // Ship 0 is always owned. The others are owned when their "store" key is 1, which BuyShip
        // writes.
        for (int i = 1; i < trainmass.Length; i++)
        {
            trainmass[i] = PlayerPrefs.GetInt("store" + i, 0);
        }
        trainmass[0] = 1;
    }

    private void loadShip()
    {
        // Base stats for the eight ships, where spent is the purchase price. Only ship 0 gets max
        // limits; the rest keep 0, and no ship sets bullettime.
        Global.ships[0].name="Bruiser";
        Global.ships[0].spent=0;
        Global.ships[0].health=2;
        Global.ships[0].speed=1;
        Global.ships[0].rotationspeed=1;
        Global.ships[0].canon=1;
        Global.ships[0].damage=1;
        Global.ships[0].range=2;
        Global.ships[0].boom=1;
        Global.ships[0].accuracy=1;

        Global.ships[0].maxHealth = 5;
        Global.ships[0].maxSpeed = 6;
        Global.ships[0].maxRotationSpeed = 3;
        Global.ships[0].maxCanon = 3;
        Global.ships[0].maxRange = 4;

        Global.ships[1].name = "Creeper";
        Global.ships[1].spent = 400;
        Global.ships[1].health = 3;
        Global.ships[1].speed = 2;
        Global.ships[1].rotationspeed = 2;
   
        Global.ships[1].damage = 2;
        Global.ships[1].range = 1;
        Global.ships[1].boom = 1;
        Global.ships[1].accuracy = 2;
        Global.ships[1].canon = 2;

        Global.ships[2].name = "Deathrow";
        Global.ships[2].spent = 800;
        Global.ships[2].health = 3;
        Global.ships[2].speed = 3;
        Global.ships[2].rotationspeed = 4;
   
        Global.ships[2].damage = 4;
        Global.ships[2].range = 4;
        Global.ships[2].boom = 1.2f;
        Global.ships[2].accuracy = 20;
        Global.ships[2].canon = 5;

        Global.ships[3].name = "Goliath";
        Global.ships[3].spent = 1200;
        Global.ships[3].health = 5;
        Global.ships[3].speed = 4;
        Global.ships[3].rotationspeed = 5;
        Global.ships[3].canon = 6;
        Global.ships[3].damage = 10;
        Global.ships[3].range = 5;
        Global.ships[3].boom = 1.2f;
        Global.ships[3].accuracy = 20;

        Global.ships[4].name = "Monster";
        Global.ships[4].spent = 1800;
        Global.ships[4].health = 6;
        Global.ships[4].speed = 5;
        Global.ships[4].rotationspeed = 6;

        Global.ships[4].damage = 10;
        Global.ships[4].range = 6;
        Global.ships[4].boom = 1.2f;
        Global.ships[4].accuracy = 20;
        Global.ships[4].canon = 7;

        Global.ships[5].name = "Grinder";
        Global.ships[5].spent = 2400;
        Global.ships[5].health = 6;
        Global.ships[5].speed = 6;
        Global.ships[5].rotationspeed = 6;

        Global.ships[5].damage = 10;
        Global.ships[5].range = 7;
        Global.ships[5].boom = 1.2f;
        Global.ships[5].accuracy = 20;
        Global.ships[5].canon = 8;

        Global.ships[6].name = "Reaper";
        Global.ships[6].spent = 3500;
        Global.ships[6].health = 7;
        Global.ships[6].speed = 7;
        Global.ships[6].rotationspeed = 7;
        Global.ships[6].damage = 10;
        Global.ships[6].range = 8;
        Global.ships[6].boom = 1.2f;
        Global.ships[6].accuracy = 20;
        Global.ships[6].canon = 8;

        Global.ships[7].name = "Inferno";
        Global.ships[7].spent = 5000;
        Global.ships[7].health = 8;
        Global.ships[7].speed = 8;
        Global.ships[7].rotationspeed = 8;

        Global.ships[7].damage = 10;
        Global.ships[7].range = 9;
        Global.ships[7].boom = 1.2f;
        Global.ships[7].accuracy = 20;
        Global.ships[7].canon = 9;


    }

    public void BuyShip()
    {
        // The price is compared with the saved Score, not scoreadd. For example, Score 1000 buying
        // index 1 (price 400) leaves 600 and sets "store1" to 1.
        if (PlayerPrefs.GetInt("Score", 0) >= Global.ships[Global.TrainSelect].spent)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - (int)Global.ships[Global.TrainSelect].spent);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
            play();
            // Invoke looks up ShowAds by name, so this string must match that method's name.
            Invoke("ShowAds", 3.5f);
        }
    }

    void ShowAds()
    {
        // Delegates to GBNHZshow.Instance. It is reached only through the delayed Invoke calls in
        // this class.
        GBNHZshow.Instance.Show();
    }

    public void UpdateScore(int amount)
    {
        // Starts from the saved Score so the total stays in step with purchases; e.g. saved 300
        // plus 50 writes 350.
        scoreadd = PlayerPrefs.GetInt("Score", 0);
        scoreadd += amount;
        Score.text = scoreadd.ToString();
        PlayerPrefs.SetInt("Score", scoreadd);
    }

    public void play()
    {
        LoadData();
        // Only the selected ship toggles the buttons: if owned, Play and PlayTournament show and
        // Buy hides; if not owned, the reverse.
        for (int j = 0; j < trains.Length; j++)
        {
            if (trainmass[j] == 1)
            {
                if (j == Global.TrainSelect)
                {
                    Buy.SetActive(false);
                    Play.SetActive(true);
                    PlayTournament.SetActive(true);
                }
            }
            else
            {
                if (j == Global.TrainSelect)
                {
                    Buy.SetActive(true);
                    Play.SetActive(false);
                    PlayTournament.SetActive(false);
                }
            }
        }
        for (int i = 0; i < sliders.Length; i++)
        {
            // Slider i gets the saved upgrade level of stat i for the selected ship, keyed
            // "Svalue" + ship + stat (e.g. "Svalue23" for ship 2, stat 3). Missing keys give 0.
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + "" + i, 0);
        }
        // Upgrades are offered only for owned ships. Unowned ships show the price text instead.
        if (trainmass[Global.TrainSelect] == 1)
        {
            spent.enabled = false;
            for (int i = 0; i < sliders.Length; i++)
            {
                buybutton[i].SetActive(true);
                money[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < sliders.Length; i++)
            {
                buybutton[i].SetActive(false);
                money[i].gameObject.SetActive(false);
            }
            spent.enabled = true;
        }
        // Runs last, so a maxed stat hides its buttons even after the owned branch above showed
        // them.
        for (int i = 0; i < sliders.Length; i++)
        {
            if (sliders[i].value == sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
                money[i].gameObject.SetActive(false);
            }
        }
    }

    public void firstload()
    {
        // The "firstload" flag makes this seeding happen once per PlayerPrefs store. The keys
        // written here are the starting levels that play, mag and SaveLocalData read back.
        if (PlayerPrefs.GetInt("firstload", 0) == 0)
        {
            PlayerPrefs.SetInt("firstload", 1);
            for (int i = 0; i < trains.Length; i++)
            {

                PlayerPrefs.SetFloat("Svalue" + i + "0", Global.ships[i].health);
                PlayerPrefs.SetFloat("Svalue" + i + "1", Global.ships[i].speed);
                PlayerPrefs.SetFloat("Svalue" + i + "2", Global.ships[i].rotationspeed);
                PlayerPrefs.SetFloat("Svalue" + i + "3", Global.ships[i].canon);
                PlayerPrefs.SetFloat("Svalue" + i + "4", Global.ships[i].range);
            }
        }
    }

    public void Next()
    {
        indexTrain++;
        buttonPrev.SetActive(true);
        // Hiding Next at the last model keeps the next press from stepping past the end of trains.
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int j = 0; j < trains.Length; j++)
        {
            trains[j].SetActive(false);
        }

        trains[indexTrain].SetActive(true);
        nameTrain.text = Global.ships[indexTrain].name;
        spent.text = Global.ships[indexTrain].spent.ToString();
        Health.value = Global.ships[indexTrain].health;
        Speed.value = Global.ships[indexTrain].speed;
        Hardness.value = Global.ships[indexTrain].range;
        Agility.value = Global.ships[indexTrain].rotationspeed;
        // canon is an int, so this is integer division; canon 5 shows as 2.
        CountGun.value = Global.ships[indexTrain].canon / 2;

        // These defaults are then corrected by play according to ownership.
        Play.SetActive(false);
        PlayTournament.SetActive(false);
        Buy.SetActive(true);

        Global.TrainSelect = indexTrain;

        Debug.Log(Global.TrainSelect);
        mag();
        play();
        // Saving CurrentCar lets Start restore this ship next time.
        PlayerPrefs.SetInt("CurrentCar", Global.TrainSelect);
    }

    public void buyUP(int i)
    {
        // cost[i] is the price mag last set for stat i; it is not recomputed here.
        int j = (int)cost[i];
        if (PlayerPrefs.GetInt("Score", 0) >= j)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - j);
            // The new level is the slider value plus one, so 2 becomes 3. The slider itself
            // catches up in mag, which raises sliders to the saved level.
            PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + "" + i, sliders[i].value + 1);
            Debug.Log("Svalue" + Global.TrainSelect + "" + i + "    " + PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + "" + i));
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            mag();
            // Because ind is static, every third successful purchase across instances schedules an
            // ad.
            ind++;
            if (ind % 3 == 0)
                Invoke("ShowAds", 3.5f);
        }
        for (int k = 0; k < sliders.Length; k++)
        {
            if (sliders[k].value == sliders[k].maxValue)
            {
                buybutton[k].SetActive(false);
                money[k].gameObject.SetActive(false);
            }
        }
    }

    public void Prev()
    {
        indexTrain--;
        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            // Mirrors Next: the Prev arrow hides at index 0.
            buttonPrev.SetActive(false);
        }
        for (int j = 0; j < trains.Length; j++)
        {
            trains[j].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        nameTrain.text = Global.ships[indexTrain].name;
        spent.text = Global.ships[indexTrain].spent.ToString();
        Health.value = Global.ships[indexTrain].health;
        Speed.value = Global.ships[indexTrain].speed;
        Agility.value = Global.ships[indexTrain].rotationspeed;
        Hardness.value = Global.ships[indexTrain].range;
        // Same integer halving of canon as in Next.
        CountGun.value = Global.ships[indexTrain].canon / 2;

        Play.SetActive(false);
        PlayTournament.SetActive(false);
        Buy.SetActive(true);

        Global.TrainSelect = indexTrain;

        Debug.Log(Global.TrainSelect);
        mag();
        play();
        PlayerPrefs.SetInt("CurrentCar", Global.TrainSelect);
    }

    void Update()
    {
    }

    private void mag()
    {
        for (int i = 0; i < sliders.Length; i++)
        {
            // Sliders are only raised to the saved level, never lowered, so a slider above its
            // saved value keeps its position.
            if (sliders[i].value < PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + "" + i, 0))
                sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + "" + i, 0);
        }
        for (int i = 0; i < money.Length; i++)
        {
            float f = 70;
            // j is the saved level of stat i, and f becomes the price of the next upgrade from a
            // fixed table for levels 0 to 10; e.g. level 3 costs 120.
            int j = (int)PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + "" + i, 0);
            // Only levels above 10 keep this formula's result: level 11 gives 70 + 220 + 50 = 340.
            f += j * 20 + (j / 2 * 10);

            if (j == 0)
                f = 0;
            else if(j==1)
                f = 70;
            else if (j == 2)
                f = 90;
            else if (j == 3)
                f = 120;
            else if (j == 4)
                f = 150;
            else if (j == 5)
                f = 190;
            else if (j == 6)
                f = 230;
            else if (j == 7)
                f = 280;
            else if (j == 8)
                f = 350;
            else if (j == 9)
                f = 450;
            else if (j == 10)
                f = 570;
            else
                Debug.Log("j = " + j);
            
            // Level 0 gives price 0, which leaves that stat's button, label and cost unchanged.
            if (f!=0)
            {
                buybutton[i].SetActive(true);
                money[i].gameObject.SetActive(true);
                money[i].text = f.ToString();
                cost[i] = f;
            }
        }
    }

    public void Upd()
    {
        // Refreshes the screen for the ship already in Global.TrainSelect, showing both arrows
        // except at the ends. Unlike Next and Prev, it does not write CurrentCar.
        indexTrain = Global.TrainSelect;
        buttonPrev.SetActive(true);
        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        if (indexTrain >= trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int j = 0; j < trains.Length; j++)
        {
            trains[j].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        nameTrain.text = Global.ships[indexTrain].name;
        spent.text = Global.ships[indexTrain].spent.ToString();
        Health.value = Global.ships[indexTrain].health;
        Speed.value = Global.ships[indexTrain].speed;
        Agility.value = Global.ships[indexTrain].rotationspeed;
        Hardness.value = Global.ships[indexTrain].range;
        // As in Next and Prev, CountGun shows half the cannon count, rounded down.
        CountGun.value = Global.ships[indexTrain].canon / 2;

        Play.SetActive(false);
        PlayTournament.SetActive(false);
        Buy.SetActive(true);

        mag();
        play();
    }

    /// <summary>
    /// Backing cache for Instance.
    /// </summary>
    private static TrainSelect _instance;
}
