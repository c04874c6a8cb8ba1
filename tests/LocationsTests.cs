/*
 * Drives MenuManager's location and level menu: progress is saved by hand, the scene is reloaded
 * so the menu reads it, and then button calls are checked against the scene the menu loads.
 * Game.Start wipes PlayerPrefs first, so the keys are set after it and only take effect through
 * Game.Load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocationsTests
{
    [Fact]
    public void LocationsMenuShowsLevelsLockedNextOrWithStarsAndLoadsOnlyOpenOnes()
    {
        Game.Start("Locations");
        PlayerPrefs.SetInt("levels", 1);
        PlayerPrefs.SetInt("LevelEnded0", 2);
        PlayerPrefs.SetInt("LevelEnded2", 9);
        PlayerPrefs.SetInt("lvl0_1", 3);
        PlayerPrefs.SetInt("lvl0_2", 1);
        Game.Load("Locations");
        MenuManager menu = Game.Find<MenuManager>();
        Assert.True(menu.LevelMenu.gameObject.activeSelf);
        Assert.False(menu.MainMenu.gameObject.activeSelf);
        // A saved levels value of 1 opens the level menu instead of the main one, and the load is
        // expected to clear it to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("levels"));
        System.Func<int, Sprite> stars = i => menu.lvlButtons[i].transform.FindChild("Image").GetComponent<Image>().sprite;
        // For button i the star sprite follows lvl0_(i+1): 3 gives star[3], 1 gives star[1], and
        // the unset lvl0_3 gives star[0].
        Assert.Same(menu.star[3], stars(0));
        Assert.Same(menu.star[1], stars(1));
        Assert.Same(menu.star[0], stars(2));
        Assert.Same(menu.star[4], stars(3));
        Assert.Same(menu.blocked, menu.lvlButtons[3].GetComponent<Image>().sprite);
        Assert.False(menu.lvlButtons[3].transform.FindChild("Text").gameObject.activeSelf);

        menu.SelectLocation(2);
        Assert.Same(menu.unlocked, menu.lvlButtons[5].GetComponent<Image>().sprite);
        Assert.Same(menu.star[4], stars(6));
        // Neither of these levels is expected to load: after a frame the scene is still Locations.
        menu.LoadLevel(7);
        menu.SelectLocation(0);
        menu.LoadLevel(4);
        Game.Frames(1);
        Assert.Equal("Locations", Application.loadedLevelName);
        menu.SetGameMode(1);
        menu.LoadLevel(3);
        Assert.True(menu.textLoading.activeSelf);
        Game.Frames(1);
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent0"));
        Assert.Equal(1, PlayerPrefs.GetInt("GAMEMODE"));

        Game.Load("Locations");
        menu = Game.Find<MenuManager>();
        Assert.Equal(1, menu.playerInfo.GAMEMODE);
        menu.SelectLocation(1);
        menu.LoadSurvival();
        Game.Frames(1);
        Assert.Equal("game2", Application.loadedLevelName);
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent1"));
    }
}
