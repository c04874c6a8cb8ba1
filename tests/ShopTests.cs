/*
 * Exercises the shop screen through the Game harness: each test starts the MainMenu scene, takes
 * tgGame's trainSelect, calls shop methods and checks UI text and PlayerPrefs keys. The tests
 * cover buying a ship and its upgrades, upgrade prices by level, and ads after upgrades.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopShowsVehiclesAndBuysThemAndTheirUpgradesWhenTheScoreCovers()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        TrainSelect shop = game.trainSelect;
        Assert.Equal("Inferno", Global.ships[7].name);
        Assert.Equal(2f, PlayerPrefs.GetFloat("Svalue00"));
        Assert.Equal("0", shop.Score.text);
        Assert.False(shop.gameObject.activeSelf);
        game.btnShopOnOff(true);
        // UpdateScore adds to the score: 0 + 300 shows "300" here, and the second call below
        // raises it to 600.
        shop.UpdateScore(300);
        Assert.Equal("300", shop.Score.text);

        shop.Next();
        Assert.Equal("Creeper", shop.nameTrain.text);
        Assert.Equal("400", shop.spent.text);
        Assert.Equal(1f, shop.CountGun.value);
        Assert.True(shop.Buy.activeSelf);
        Assert.False(shop.Play.activeSelf);
        // A score of 300 is below the 400 price, so the purchase is refused and store1 stays 0.
        shop.BuyShip();
        Assert.Equal(0, PlayerPrefs.GetInt("store1"));
        shop.UpdateScore(300);
        shop.BuyShip();
        // 600 - 400 leaves 200.
        Assert.Equal(200, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("store1"));
        Assert.True(shop.Play.activeSelf);
        Assert.False(shop.Buy.activeSelf);

        Assert.Equal("90", shop.money[1].text);
        // The level 2 upgrade costs 90, so the score drops from 200 to 110, the level rises to 3
        // and the next price becomes 120.
        shop.buyUP(1);
        Assert.Equal(110, PlayerPrefs.GetInt("Score"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("Svalue11"));
        Assert.Equal(3f, shop.sliders[1].value);
        Assert.Equal("120", shop.money[1].text);
        // 110 is below 120, so the score and level stay unchanged.
        shop.buyUP(1);
        Assert.Equal(110, PlayerPrefs.GetInt("Score"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("Svalue11"));

        // Clearing the selection before reloading checks that the bought ship is selected again
        // after the load.
        Global.TrainSelect = 0;
        Game.Load("MainMenu");
        shop = Game.Find<tgGame>().trainSelect;
        Assert.Equal(1, Global.TrainSelect);
        Assert.Equal(1, shop.indexTrain);
        shop.Upd();
        Assert.Equal("Creeper", shop.nameTrain.text);
        Assert.True(shop.Play.activeSelf);
        Assert.True(shop.buttonPrev.activeSelf);
        shop.SaveLocalData();
        Assert.Equal(3f, Global.ships[1].speed);
    }

    [Fact]
    public void UpgradePriceFollowsTheTableByLevel()
    {
        Game.Start("MainMenu");
        TrainSelect shop = Game.Find<tgGame>().trainSelect;
        // Each of levels 1 to 11 has its own price, and level 11 shows 340, below level 10.
        int[] price = { 70, 90, 120, 150, 190, 230, 280, 350, 450, 570, 340 };
        for (int level = 1; level <= 11; level++)
        {
            PlayerPrefs.SetFloat("Svalue04", level);
            shop.Upd();
            Assert.Equal(price[level - 1].ToString(), shop.money[4].text);
        }
    }

    [Fact]
    public void EveryThirdUpgradeShowsAnAdOnceTheShopIsClosed()
    {
        Game.Start("MainMenu");
        tgGame game = Game.Find<tgGame>();
        game.btnShopOnOff(true);
        game.trainSelect.UpdateScore(1000);
        string log = Game.Log(() =>
        {
            // Six upgrades, then 50 frames with the shop still open.
            for (int i = 0; i < 6; i++) game.trainSelect.buyUP(2);
            Game.Frames(50);
        });
        Assert.DoesNotContain("Ad shown", log);
        game.btnShopOnOff(false);
        log = Game.Log(() => Game.Frames(40));
        // Two ads for six upgrades, one per third upgrade, appear only after the shop closes.
        Assert.Equal(2, System.Array.FindAll(log.Split('\n'), line => line.Trim() == "Ad shown").Length);
    }
}
