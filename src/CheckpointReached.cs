/*
 * Tracks the player car's progress around a race whose checkpoint order is the child order of the
 * scene object "Checkpoints". Start caches the checkpoint names and transforms in parallel arrays,
 * and trigger hits advance currentCheckpoint in that order. Each advance recomputes the race place
 * against the AI cars, and crossing the finish from the last index counts a lap. When the lap
 * count reaches LapsToWin, the final place chooses the reward or a loss. Falls into water or onto
 * terrain move the car back to a passed checkpoint, and Update steers the arrow and ends the
 * out-of-car state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointReached : MonoBehaviour
{
    /// <summary>
    /// Finds the scene instance lazily and caches it in the static field; while none exists, every
    /// access searches again and returns null.
    /// </summary>
    public static CheckpointReached Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CheckpointReached>();
            }
            return _instance;
        }
    }


    // Use this for initialization
    void Start()
    {
        outofcartimer = 0.0f;
        health = 100;
        currentCheckpoint = 0;

        laps = 0;
        PlaceText.text = YourPlace.ToString("Place: 0/6");
        // Both arrays share the child index, so names[i] and Targets[i] always describe the same
        // checkpoint.
        names = new string[GameObject.Find("Checkpoints").transform.childCount];
        Targets = new Transform[GameObject.Find("Checkpoints").transform.childCount];

        for (int i = 0; i < GameObject.Find("Checkpoints").transform.childCount; i++)
        {
            names[i] = GameObject.Find("Checkpoints").transform.GetChild(i).gameObject.name;
            Targets[i] = GameObject.Find("Checkpoints").transform.GetChild(i).transform;
        }
    }



    // Update is called once per frame
    void Update()
    {
        // At time scale zero Time.deltaTime is zero, so the timers below also stop once the race
        // is won.
        if (win == true)
        
        {
            Time.timeScale = 0.0f;
        }
        // Shows the lap in progress, e.g. laps 0 with LapsToWin 3 gives "Laps 1/3".
        lapsLabel.text = "Laps " + (laps + 1) + "/" + LapsToWin;
        _direction = Targets[currentCheckpoint].position;

        strelka.transform.LookAt(_direction);

        incar -= Time.deltaTime;
        if (outofcar == true)
        {
            outofcartimer -= Time.deltaTime;

            // When the timer runs out, the first camera comes back on and the selected car's
            // controller is re-enabled with zero drag.
            if (outofcartimer < 0)
            {

                outofcar = false;
                cams[0].gameObject.SetActive(true);
                cams[1].gameObject.SetActive(false);
                AwakeInst.Instance.CarsRCC[Global.TrainSelect].enabled = true;
                AwakeInst.Instance.CarsRCC[Global.TrainSelect].rigid.drag = 0.0f;
            }
        }
    }
    void AfterParty (string _winOrLoseText, int _scores, int _stars)
    {
        // In tournament mode a finish advances the saved tournament level and hides restart.
        if (PlayerPrefs.GetInt("tournament", 0) == 1)

        {
            PlayerPrefs.SetInt("currentTournamentLevel", PlayerPrefs.GetInt("currentTournamentLevel") + 1);
            restartButton.SetActive(false);

        }
        else
        {
            restartButton.SetActive(true);
        }
        WinOrLoseText.text = _winOrLoseText;
        // The level's running score plus the place bonus is shown and also added to the saved
        // "Score" total.
        Honey.text = (tgGame.Instance.scoresOnCurrentLevel + _scores).ToString();
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + tgGame.Instance.scoresOnCurrentLevel + _scores);
        TimeWin.text = "Your time:" + GameObject.Find("CanvasGame").GetComponent<Timer>().timer;
        RccUprav.SetActive(false);
        tG.stars = _stars;
        Eto.enabled = false;
        upravlenie.SetActive(false);
        tG.Win();
    }
    void CalculateVictoryStuff()
    {
        tgGame.Instance.SaveBestTime();
        // Places 1 to 3 earn 300, 200 or 150 points with 3, 2 or 1 stars, and place 4 earns 100
        // with no stars. A higher place is a loss.
        if (YourPlace <= 1)
        {
            AfterParty("First Place!", 300, 3);

        }
        else if (YourPlace == 2)
        {
            AfterParty("Second Place!", 200, 2);

        }
        else if (YourPlace == 3)
        {
            AfterParty("Third Place!", 150, 1);
        }
        else if (YourPlace == 4)
        {
            AfterParty("Finished!", 100, 0);
        }
        else if (YourPlace > 4)
        {
            RccUprav.SetActive(false);
            if (PlayerPrefs.GetInt("tournament", 0) == 1)

            {
                // Losing in tournament mode sends the saved tournament level back to 0.
                PlayerPrefs.SetInt("currentTournamentLevel", 0);
            }
            loser.text = "You Lose!";
            tG.Lose();
        }
    }
    void OnCollisionEnter(Collision collider)
    {
        if (collider.gameObject.tag == "Water") {

        // At checkpoint 0 the last one passed is the finish, the last target.
        int last = (currentCheckpoint + Targets.Length - 1) % Targets.Length;
        transform.position = Targets[last].position;
        transform.rotation = Targets[last].rotation;
          GameObject.Find("CanvasGame").GetComponent<AwakeInst>().OnOfCar();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Terrain")
        {
            // At index 0 nothing has been passed yet, so the car goes to a fixed world position
            // instead of index -1.
            switch (currentCheckpoint)
            {
                case 0:
                    transform.position = new Vector3(241.9605f, 18.38f, 717.0368f);
                    break;
                default:
                    transform.position = Targets[currentCheckpoint - 1].position;
                    break;
            }
        }


        // The finish counts only while the last checkpoint is the expected one, so skipping
        // checkpoints never adds a lap.
        if (col.transform.parent.gameObject.name == "finish" && currentCheckpoint == (names.Length - 1))
        {
            laps++;
            currentCheckpoint = 0;
            if (laps == LapsToWin && win == false) //YOU WIN!
            {
                win = true;
                // Each AI car with at least as many laps counts as ahead, e.g. two such cars give
                // place 3.
                for (int i = 0; i < aicars.Length; i++)
                {
                    if (aicars[i].GetComponent<AICheckpointReached>().CurrentLaps() >= laps)
                    {
                        YouFuckingPlace++;
                    }

                }

                YourPlace = YouFuckingPlace + 1;
                CalculateVictoryStuff();
            }
        }


        else if (names[currentCheckpoint] == col.transform.parent.gameObject.name)
        {
            currentCheckpoint++;
            YourPlace = 1;
            // Counting starts at 1 and adds each AI car that is ahead. An AI car with more laps
            // always counts, as does one on the same lap at an equal or later checkpoint. For
            // example, with the player on lap 1 at checkpoint 3, an AI car on lap 1 at 4 and one
            // on lap 2 at 0 give place 3.
            for (int i = 0; i < AIOLOLOS.Length; i++)
            {
                if (AIOLOLOS[i].laps >= laps)
                {
                    if (AIOLOLOS[i].currentCheckpoint >= currentCheckpoint)
                    {
                        YourPlace++;
                    }
                    else if (AIOLOLOS[i].laps > laps)
                    {
                        YourPlace++;
                    }
                }
            }
            // "0" is the only digit placeholder, so place 3 renders as "Place: 3/6".
            PlaceText.text = YourPlace.ToString("Place: 0/6");

        }
    }


    string[] names;
    public int health;
    public GameObject healthbar;
    /// <summary>
    /// Index of the next checkpoint the player must hit, reset to 0 on each lap.
    /// </summary>
    public int currentCheckpoint = 0;
    public int laps = 0;
    public GameObject strelka;
    public Text lapsLabel;
    public Transform[] Targets;
    public float RotationSpeed;
    /// <summary>
    /// Rewritten on every checkpoint hit; the win code then sets it from the AI lap counts.
    /// </summary>
    public int YourPlace = 4;
    bool win;
    Quaternion _lookRotation;
    Vector3 _direction;
    public float LapsToWin;
    public tgGame tG;
    public GameObject[] aicars;
    public int YouFuckingPlace = 0;
    public Text WinOrLoseText;
    public Text Honey;
    public float money;
    public Text TimeWin;
    public Text TimeLose;
    public Text loser;
    public Text PlaceText;
    public GameObject upravlenie;
    public RCCCarControllerV2 Eto;
    public AICheckpointReached[] AIOLOLOS;
    public GameObject RccUprav;
    public GameObject[] joints;
    public GameObject animal;
    public Camera[] cams;
    public bool outofcar;
    public float incar;
    public float outofcartimer;
    public Transform animalpos;
    public GameObject animalsprefab;
    static CheckpointReached _instance;
    public GameObject restartButton;



}
