/*
 * Walks the shop list: unlocking a top by ads, previewing a row with its companion, equipping with
 * Use, and repeated taps on one row. Preview reads the model wrapped by the n5 graph on every
 * access, so it follows the current preview.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static GameObject Preview => Host.Find("n5").asGraph.nativeObject.wrapTarget;

    [Fact]
    public void AdsUnlockATopAndUseEquipsIt()
    {
        // Saves 1 under companion keys 1 and 2, the value the chest's second band saves for s1.
        Play.NewGame((DataEvents.Data_shouhun_id + 1, 1), (DataEvents.Data_shouhun_id + 2, 1));
        Play.Click("btn_shop");
        // Fifteen rows; row 0 is in use from the start and row 1 needs two ads, shown as (0/2).
        Assert.Equal(15, Host.Find("shop_list").asCom.numChildren);
        Assert.True(Host.Find("shop_list/0/using").visible);
        Assert.Equal("(0/2)", Play.Text("shop_list/1/btn_ads"));

        Play.Click("shop_list/1");
        Assert.Equal("tuoluo2(Clone)", Preview.name);
        Assert.Contains("s2(Clone)", Enumerable.Range(0, Preview.transform.childCount).Select(i => Preview.transform.GetChild(i).name));
        Assert.True(Host.Find("shop_list/1/select").visible);

        // the ad credits the row, also on a second visit
        Play.Click("shop_list/1/btn_ads");
        Play.Click("btn_back");
        Play.Click("btn_shop");
        // Two ads in total reach the needed 2, saved for top 2, after which its ad button gives
        // way to Use.
        Play.Click("shop_list/1/btn_ads");
        Assert.Equal(2, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 2));
        Assert.False(Host.Find("shop_list/1/btn_ads").visible);
        Assert.True(Host.Find("shop_list/1/btn_use").visible);

        // Use on row 2 equips top 2, whichever row is previewed
        Play.Click("shop_list/5");
        Play.Click("shop_list/1/btn_use");
        Assert.Equal(2, PlayerPrefs.GetInt(DataEvents.Data_Select_id));
        Assert.Equal("tuoluo2(Clone)", MainPanel.Instace.TuoLuo.name);
        Assert.Equal("tuoluo2(Clone)", PlayerController.instance.TuoLuo.name);
        // the player's companion follows the top
        Host.Wait(0.1f);
        Assert.Equal("s2(Clone)", PlayerController.instance.game_shou.name);
        // The old companion must be gone from under the player, not just replaced as the named
        // field.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "s1(Clone)" && o.transform.parent == PlayerController.instance.transform);
        Assert.True(Host.Find("shop_list/1/using").visible);
        // Row 0 drops from in use to offering Use.
        Assert.True(Host.Find("shop_list/0/btn_use").visible);
    }

    [Fact]
    public void TappingARowAgainRunsItOnce()
    {
        Play.NewGame();
        Play.Click("btn_shop");
        // Three taps in one frame, then one more after 0.1 s.
        for (int i = 0; i < 3; i++) Play.Click("shop_list/3");
        Host.Wait(0.1f);
        Play.Click("shop_list/3");
        // every run builds a preview; the replaced ones go at the end of the frame
        Assert.Single(Engine.Objects, o => o.name == "tuoluo4(Clone)" && o.transform.parent is null && o != Preview);
    }
}
