/*
 * Store tests open the store with a set coin balance through OpenStore. They walk the guns with
 * Next, Previous and direct Gun buttons, checking which model and state object is active, the cost
 * text, and the saved coins, purchase flags and equipped index.
 */
using SingleSceneTemplate;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void BrowsingShowsEachGunWithItsState()
    {
        // Gun 1 starts equipped, gun 2 costs 1000, gun 3 costs 2000, and the last gun has no Next
        // button.
        OpenStore(0);
        Assert.True(Active("Store/Gun Model 1"));
        Assert.True(Active("Store/Equipped"));
        Click("Next");
        Assert.True(Active("Store/Gun Model 2"));
        Assert.False(Active("Store/Gun Model 1"));
        Assert.True(Active("Store/Buy"));
        Assert.Equal("1000", TextOf("Cost/Cost Text"));
        Click("Gun 4");
        Assert.True(Active("Store/Gun Model 4"));
        Assert.False(Active("Gun Info 4/Next"));
        Click("Previous");
        Assert.True(Active("Store/Gun Model 3"));
        Assert.Equal("2000", TextOf("Cost/Cost Text"));
    }

    [Fact]
    public void BuyingTakesTheCostWhenTheCoinsSufficeAndEquippingIsSaved()
    {
        // 1500 coins buy gun 2 at 1000, leaving 500; equipping saves weapon index 1 while the
        // session gun index becomes 2.
        OpenStore(1500);
        Click("Next");
        Click("Buy");
        Click("Yes");
        Assert.True(Active("Store/Gun Purchased"));
        Assert.Equal(500, PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + 1));
        Click("OK");
        Click("Equip");
        Assert.True(Active("Store/Equipped"));
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.KEY_EQUIPED_WEAPON));
        Assert.Equal(2, SessionManager.currentSelectedGunIndex);

        // Gun 3 costs 2000 against 500 coins, so Not Enough Coins shows and nothing is deducted or
        // flagged.
        Click("Next");
        Click("Buy");
        Click("Yes");
        Assert.True(Active("Store/Not Enough Coins"));
        Assert.Equal(500, PlayerPrefs.GetInt(Constants.coins));
        Assert.Equal(0, PlayerPrefs.GetInt(Constants.KEY_WEAPON_PURCHASED + 2));
    }
}
