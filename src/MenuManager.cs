/*
 * Drives the menu scene. Start loads per-location progress from PlayerPrefs into playerInfo, then
 * opens either the level list or the main menu depending on a "levels" flag. SelectLocation and
 * SetGameMode change playerInfo, LoadLevel and LoadSurvival save it back to PlayerPrefs and switch
 * scenes, and UpdateStars redraws the level buttons for the current location. Progress arrays are
 * sized by locationButtons, so every location index must stay below that count.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public const int mainMenuSelector = 0;
    public const int locationsSelector = 1;
    public const int levelsSelector = 2;
    private bool isSurvival = false;

    public RectTransform MainMenu;
    public RectTransform LocationsMenu;
    public RectTransform LevelMenu;

    public Sprite blocked;
    public Sprite unlocked;
    public Sprite[] star;
    public GameObject[] lvlButtons;
    public GameObject[] locationButtons;

    public GameObject textLoading;

    public PlayerData playerInfo;

    void Start()
    {
        // The arrays are allocated before LoadPlayerData, so locations without saved keys keep 0.
        playerInfo.LevelsCurrent = new int[locationButtons.Length];
        playerInfo.LevelsEnded = new int[locationButtons.Length];
        LoadPlayerData();
        
        // With no braces, the else belongs to the inner if, so when "levels" is absent SelectMenu
        // is not called and the panels stay as set in the scene. The flag is reset to 0 after use,
        // so the level list opens this way only once.
        if (PlayerPrefs.HasKey("levels"))

            if (PlayerPrefs.GetInt("levels") == 1)
            {
                SelectMenu(levelsSelector);
                UpdateStars(lvlButtons.Length);
                PlayerPrefs.SetInt("levels", 0);
            }
            else
                SelectMenu(mainMenuSelector);
    }

    void SelectMenu(int i)
    {
        // A selector value turns on exactly one panel; any other value hides all three.
        LevelMenu.gameObject.SetActive(i == levelsSelector ? true : false);
        LocationsMenu.gameObject.SetActive(i == locationsSelector ? true : false);
        MainMenu.gameObject.SetActive(i == mainMenuSelector ? true : false);
    }

    private void LoadPlayerData()
    {
        for (int i = 0; i < locationButtons.Length; i++)
        {
            if (PlayerPrefs.HasKey("LevelCurrent" + i))
                playerInfo.LevelsCurrent[i] = PlayerPrefs.GetInt("LevelCurrent" + i);
            if (PlayerPrefs.HasKey("LevelEnded" + i))
                playerInfo.LevelsEnded[i] = PlayerPrefs.GetInt("LevelEnded" + i);
            else
                playerInfo.LevelsEnded[i] = 0;
        }
        // Score is read here, but SavePlayerData does not write it back.
        if (PlayerPrefs.HasKey("Score"))
            playerInfo.Score = PlayerPrefs.GetInt("Score");
        if (PlayerPrefs.HasKey("GAMEMODE"))
            playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE");
        if (PlayerPrefs.HasKey("Location"))
            playerInfo.Location = PlayerPrefs.GetInt("Location");
    }

    public void SetGameMode(int mode)
    {
        playerInfo.GAMEMODE = mode;
    }

    public void SelectLocation(int locNum)
    {
        playerInfo.Location = locNum;
        UpdateStars(lvlButtons.Length);
    }

    private void SavePlayerData()
    {
        for (int i = 0; i < locationButtons.Length; i++)
        {
            PlayerPrefs.SetInt("LevelCurrent" + i, playerInfo.LevelsCurrent[i]);
            PlayerPrefs.SetInt("LevelEnded" + i, playerInfo.LevelsEnded[i]);
        }
        PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
        PlayerPrefs.SetInt("Location", playerInfo.Location);
    }

    public void LoadLevel(int levelID)
    {
        int location = playerInfo.Location;
        // A level opens only if it is at most one past the last finished level and within
        // LevelsMax; e.g. LevelsEnded 2 allows IDs up to 3. The scene is chosen per location
        // ("level1" for location 0), and the chosen ID travels through the saved LevelCurrent key.
        if (levelID <= (playerInfo.LevelsEnded[location] + 1) && levelID <= playerInfo.LevelsMax[location])
        {
            playerInfo.LevelsCurrent[location] = levelID;
            SavePlayerData();
            textLoading.SetActive(true);
            Debug.Log("Loading level " + levelID + " in location " + location);
            Application.LoadLevel("level" + (playerInfo.Location + 1));
        }
    }

    public void SwitchSurvival(bool on)
    {
        isSurvival = on;
    }

    public void LoadSurvival()
    {
        int location = playerInfo.Location;
        Debug.Log("SURVIVAL MODE ACTIVATED");
        // Survival is marked by storing 10 as the current level, and it loads the location's
        // "game" scene instead of its "level" scene.
        playerInfo.LevelsCurrent[location] = 10;
        SavePlayerData();
        textLoading.SetActive(true);
        Application.LoadLevel("game" + (playerInfo.Location + 1));
    }

    private void UpdateStars(int n)
    {
        int location = playerInfo.Location;
        for (int i = 0; i < n; i++)
        {
            // With LevelsEnded 2 and LevelsMax 5, buttons 0 and 1 show their saved stars, button 2
            // is the next playable level with star[0], and buttons 3 and 4 are locked.
            if (i > playerInfo.LevelsEnded[location] || i >= playerInfo.LevelsMax[location])
            {
                lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[4];
                lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(false);
                lvlButtons[i].GetComponent<Image>().sprite = blocked;
                continue;
            }
            else if (i == playerInfo.LevelsEnded[location])
            {
                lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[0];
                lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(true);
                lvlButtons[i].GetComponent<Image>().sprite = unlocked;
                continue;
            }
            int a = 0;
            // The star key uses the 1-based level number with no location part. Values outside 0
            // to 3 leave the sprite unchanged.
            string s = "lvl0_" + (i + 1);
            if (PlayerPrefs.HasKey(s))
            {
                a = PlayerPrefs.GetInt(s);
            }
            if (a >= 0 && a < 4)
                lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite = star[a];
            lvlButtons[i].transform.FindChild("Text").gameObject.SetActive(true);
            lvlButtons[i].GetComponent<Image>().sprite = unlocked;
        }
    }

    public void OpenGameURL(string sURL)
    {
        // Открытие произвольного URL-адреса.
        Application.OpenURL(sURL);
    }

}
