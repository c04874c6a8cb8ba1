/*
 * Exercises the main menu script tgGame and the level buttons, shop and tournament screens it
 * drives, each test starting from a fresh install made by Game.Start. Button methods are called
 * directly. The results are read back from PlayerPrefs, from engine statics such as Time.timeScale
 * and AudioListener.volume, and from which panels are active. A scene change asked for by a button
 * only shows once Game.Frames has run a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LoadingScreenLoadsTheMainMenuOnceItsTimeHasPassed()
    {
        Game.Start("Loading");
        // Game.Start already ran two zero-length frames, which add no time. After these four
        // frames of 0.5 s (2 s in all) the screen still shows Loading, and the fifth (2.5 s)
        // brings the main menu.
        Game.Frames(4, 0.5f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Game.Frames(1, 0.5f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FreshInstallSavesDefaultProgressAndLaterLoadsKeepIt()
    {
        Game.Start("MainMenu");
        // A fresh install saves level 1 as open with 0 stars, levels 2 to 6 as locked at -1, and
        // the sound as on with 1.
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars1"));
        for (int i = 2; i <= 6; i++) Assert.Equal(-1, PlayerPrefs.GetInt("levelStars" + i));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Game.Load("Loading");
        // Values set between the two loads survive the MainMenu load, so the defaults are written
        // only once, and the saved sound of 0 turns AudioListener.volume to 0.
        PlayerPrefs.SetInt("levelStars2", 2);
        PlayerPrefs.SetInt("sound", 0);
        Game.Load("MainMenu");
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void SoundButtonFlipsTheSavedSoundAndTheMenuFollowsTheListener()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        // btnSoundOnOff flips the saved sound between 1 and 0 and swaps the button sprite with it;
        // btnSoundSet sets the listener volume to its argument.
        game.btnSoundOnOff();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(game.spSoundOff, game.imgSoundBtn.sprite);
        game.btnSoundOnOff();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(game.spSoundOn, game.imgSoundBtn.sprite);
        game.btnSoundSet(0);
        Assert.Equal(0f, AudioListener.volume);
        game.btnSoundSet(1);
        Assert.Equal(1f, AudioListener.volume);

        // A volume changed from outside the menu is expected to reach the saved sound within one
        // frame.
        AudioListener.volume = 0;
        Game.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        AudioListener.volume = 1;
        Game.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));

        game.soundPlay("click");
        Assert.True(Game.Obj("click").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuPanelsOpenAndCloseAndPauseAndShopStopTime()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        game.btnOptionsOnOff(true);
        Assert.True(game.popupOptions.activeSelf);
        Assert.False(game.popupMainMenu.activeSelf);
        game.btnOptionsOnOff(false);
        Assert.False(game.popupOptions.activeSelf);
        Assert.True(game.popupMainMenu.activeSelf);
        game.btnLevelsOnOff(true);
        Assert.True(game.popupLevels.activeSelf);
        game.btnLevelsOnOff(false);
        Assert.False(game.popupLevels.activeSelf);
        game.btnMainMenuOnOff(false);
        Assert.False(game.popupMainMenu.activeSelf);

        // Pause and shop both stop the game clock with Time.timeScale 0 and set it back to 1 when
        // closed.
        game.btnPauseOnOff(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.popupPause.activeSelf);
        game.btnPauseOnOff(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.popupPause.activeSelf);
        game.btnShopOnOff(true);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.popupShop.activeSelf);
        game.btnShopOnOff(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.popupShop.activeSelf);

        // Game.Log captures the console, where the engine's OpenURL and Quit calls are expected to
        // write these lines.
        string log = Game.Log(() => { game.OpenGameURL("https://example.org/game"); game.btnQuit(); });
        Assert.Contains("OpenURL https://example.org/game", log);
        Assert.Contains("Quit", log);
    }

    [Fact]
    public void StartShowsEveryLevelButtonFromItsSavedStars()
    {
        Game.Start("MainMenu");
        PlayerPrefs.SetInt("tournament", 1);
        PlayerPrefs.SetInt("levelStars1", 2);
        PlayerPrefs.SetString("bestTimeText1", "01.02.30");
        PlayerPrefs.SetInt("levelStars2", 0);
        tgGame game = Game.Find<tgGame>();
        game.btnStart();
        Assert.Equal(0, PlayerPrefs.GetInt("tournament"));
        Assert.True(game.popupLevels.activeSelf);
        Assert.False(game.popupMainMenu.activeSelf);
        // Button i shows level i+1. Two saved stars light the second star but not the third, and a
        // saved best-time text is shown as is. Zero stars gives Best: N/A. Level 3, still at the
        // fresh -1, is locked, showing its cost and the locked sprite instead of a number.
        tgLevelBtn[] b = game.levelBtns;
        Assert.Equal("1", b[0].text.text);
        Assert.Equal("01.02.30", b[0].bestTime.text);
        Assert.True(b[0].stars[1].activeSelf);
        Assert.False(b[0].stars[2].activeSelf);
        Assert.False(b[0].starsLocked[1].activeSelf);
        Assert.Equal("Best: N/A", b[1].bestTime.text);
        Assert.True(b[1].starsLocked[0].activeSelf);
        Assert.True(b[2].isLocked);
        Assert.Equal("", b[2].text.text);
        Assert.Equal("Cost: 400", b[2].bestTime.text);
        Assert.Same(b[2].imgBtnLocked, b[2].GetComponent<Image>().sprite);
    }

    [Fact]
    public void StartWithASingleLevelLoadsTheGameDirectly()
    {
        Game.Start("MainMenu");
        // With levelMax 1 the level panel is skipped, and btnStart loads the Game scene at level
        // 1.
        PlayerPrefs.SetInt("levelMax", 1);
        Game.Find<tgGame>().btnStart();
        Game.Frames(1);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void LockedLevelIsBoughtWhenTheScoreCoversItAndAnOpenOneStarts()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        game.trainSelect.UpdateScore(500);
        game.btnStart();
        PlayerPrefs.SetInt("tournament", 1);
        game.levelBtns[0].btnLoadLevel();
        Game.Frames(1);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        PlayerPrefs.SetInt("tournament", 0);

        // 500 does not buy level 6, which stays at -1. Level 2 costs 200, which leaves 300; it
        // opens with 0 stars and takes the tournament price from the fresh 3000 to 2800.
        game.levelBtns[5].btnLoadLevel();
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars6"));
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        game.levelBtns[1].btnLoadLevel();
        Assert.Equal(300, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal("Best: N/A", game.levelBtns[1].bestTime.text);
        Assert.Equal("2800", game.tournamentCostText2.text);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // A second press on the now open level starts it: the loading popup shows at once, and the
        // frame loads Game.
        game.levelBtns[1].btnLoadLevel();
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.True(game.popupLoading.activeSelf);
        Game.Frames(1);
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void LevelButtonLoadLevelLoadsTheGameSceneUnpaused()
    {
        Game.Start("MainMenu");
        Time.timeScale = 0;
        Game.Find<tgGame>().levelBtns[2].LoadLevel();
        Game.Frames(1);
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TournamentBuysAllLevelsThenRunsItsRacesToTheReward()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        Assert.Equal("3000", game.tournamentCostText2.text);
        // The first press, before any score is added, buys nothing. With 3100, the second press
        // buys every level for 3000, leaving 100. Only a third press sets the tournament flag.
        game.btnStartTournament();
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars6"));
        game.trainSelect.UpdateScore(3100);
        game.btnStartTournament();
        Assert.Equal(100, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars6"));
        Assert.Equal("Tournament", game.tournamentCostText3.text);
        Assert.False(game.moneySign.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("tournament"));
        game.btnStartTournament();
        Assert.Equal(1, PlayerPrefs.GetInt("tournament"));
        Assert.True(game.popupLevels.activeSelf);

        Game.Load("MainMenu");
        game = Game.Find<tgGame>();
        // With the flag saved, the reloaded menu shows the tournament panel, and Continue stays
        // disabled before any tournament race is won.
        Assert.True(game.trainSelect.PanelTournament.activeSelf);
        game.btnShopOnOff(true);
        TournamentManager tm = Game.Find<TournamentManager>();
        Assert.False(tm.buttContinue.interactable);
        tm.BTN_StartNew();
        // The first frame ends by loading the requested scene, and the second runs Start in it.
        Game.Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
        Game.Drive(0);
        Assert.Equal(1, PlayerPrefs.GetInt("currentTournamentLevel"));
        Assert.False(Game.Find<CheckpointReached>().restartButton.activeSelf);

        Game.Load("MainMenu");
        game = Game.Find<tgGame>();
        game.btnShopOnOff(true);
        tm = Game.Find<TournamentManager>();
        Assert.True(tm.buttContinue.interactable);
        // Continue is now enabled with the mark on the second stage, and StartRace loads level 2,
        // one past the saved progress.
        Assert.Equal(tm.tournamentProgressLevels[1].anchoredPosition, tm.tournamentCurrentLevelMark.anchoredPosition);
        tm.StartRace();
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        // Starting anew asks first. Confirming resets the progress to 0 and the level to 1, and
        // reopening the shop disables Continue again.
        tm.BTN_StartNew();
        Assert.True(tm.areYouSure.activeSelf);
        tm.BTN_YesIAmSure();
        Assert.Equal(0, PlayerPrefs.GetInt("currentTournamentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
        game.btnShopOnOff(false);
        game.btnShopOnOff(true);
        Assert.False(tm.buttContinue.interactable);

        // A saved progress of 6 counts as the whole tournament won, and the reward shows both in
        // the saved Score and in TrainSelect's text.
        PlayerPrefs.SetInt("currentTournamentLevel", 6);
        Game.Load("MainMenu");
        Game.Find<tgGame>().btnShopOnOff(true);
        tm = Game.Find<TournamentManager>();
        Assert.True(tm.youWinTournament.activeSelf);
        tm.BTN_GetAReward();
        Assert.Equal(3400, PlayerPrefs.GetInt("Score"));
        Assert.Equal("3400", TrainSelect.Instance.Score.text);
    }
}
