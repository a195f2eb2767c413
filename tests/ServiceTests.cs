/*
 * Tests for sound players, the in-game toast and exit page, ads, Facebook, Play Games and in-app
 * purchases. Each test checks the log lines and prefs these produce. Do captures only what a
 * direct call logs, by slicing the full log from its length before the call. Run instead covers
 * the script commands. Prefs set in one step feed later ones. For example, music set off before
 * the level map makes its player start muted, and store items read the prices and coin totals the
 * purchase manager saved.
 */
using System;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    string Do(Action a)
    {
        int n = Log.Length;
        a();
        return Log.Substring(n);
    }

    static string Sku(int i) => InAppPurchaseManager.allSkus[i];

    [Fact]
    public void SoundPlayersPlayDropPastListKeepSource4AndLoadSettings()
    {
        Launch();
        Assert.Contains("sound: music1 plays bg music", Log);
        PlayerPrefs.SetInt(PlayerPrefManager.musicKEY, 0);
        Run("wait 4.5");
        SoundManager sm = SoundManager.obj;
        // Only source3 logs. SOURCE4 still takes its clip, and clip 9 on source1 adds nothing.
        string log = Do(() => { sm.PlaySource4Clip(1, 0); sm.PlaySource1Clip(9, 0); sm.PlaySource3Clip(0, 0); });
        Assert.Equal("button0", sm.SOURCE4.clip.name);
        Assert.Equal("sound: source3 plays menu3-0\n", log.Replace("\r", ""));

        LevelsManager.currentLevel = 1;
        Run("scene InGame", "wait 0.5");
        // The match sound plays on source2, and the bird call at starSound + 1 adds no line.
        log = Do(() => { IngameSounds.obj.PlayInGameSound(IngameSounds.matchSound); IngameSounds.obj.PlayBirdSound(IngameSounds.starSound + 1); });
        Assert.Equal("sound: source2 plays ingame10\n", log.Replace("\r", ""));

        // The music pref set to 0 above leaves the level map's player muted for music, with no
        // music line, while sound stays on.
        Assert.DoesNotContain("rmusic", Run("scene level selection", "wait 0.5"));
        RPlayer r = RPlayer.obj;
        Assert.True(r.ismutemusic);
        Assert.False(r.ismutesound);
        Assert.Contains("sound: rsource6 plays slide in", Run("button LevelSelection OpenSettings", "wait 0.5"));
        // A disabled SOURCE6 logs nothing, and after EnableSounds the same call logs the slide-out
        // clip.
        r.DisableSounds();
        Assert.False(r.SOURCE6.enabled);
        Assert.Equal("", Do(() => r.PlaySource6Clip(1, 0)));
        r.EnableSounds();
        Assert.Contains("rsource6 plays slide out", Do(() => r.PlaySource6Clip(1, 0)));
    }

    [Fact]
    public void ToastShowsSlidesInClosesAfterTwoSecondsAndExitPageButtonsAct()
    {
        Launch();
        LevelsManager.currentLevel = 1;
        Run("scene InGame", "wait 0.5");
        GameObject al = Game.Find("Ingamealert");
        Ingamealert toast = al.GetComponent<Ingamealert>();
        Assert.False(al.activeSelf);
        // The toast fills its texts, starts at local y −5 and reaches 0 within 1.5 s.
        Ingamealert.Showalertpage("No coins", "Store");
        Assert.Equal("No coins", toast.Alerttext.text);
        Assert.Equal("Store", toast.Title.text);
        Assert.Equal(-5, al.transform.localPosition.y, 2);
        Run("wait 1.5");
        Assert.Equal(0, al.transform.localPosition.y, 2);
        // Shown again at 1.5 s, it is still open at 3 s and closed at 4 s, so the second call
        // restarts its two-second timer.
        Ingamealert.Showalertpage("Again", "T");
        Run("wait 1.5");
        Assert.True(al.activeSelf);
        Assert.Equal("Again", toast.Alerttext.text);
        Run("wait 1");
        Assert.False(al.activeSelf);

        GameObject page = Game.Find("exitPage");
        page.SetActive(true);
        // ExitNo hides the page and unpauses. ExitYes logs the quit ad, hides the page, flips
        // ismoreGamesShowing and shows LevelFail.
        GameController3.PauseGame();
        Run("button IngameExit_BM ExitNo");
        Assert.False(page.activeSelf);
        Assert.False(GameController3.isGamePause);
        bool more = gameConfigs.ismoreGamesShowing;
        page.SetActive(true);
        Assert.Contains("Ads: myQuitsfun", Run("button IngameExit_BM ExitYes"));
        Assert.False(page.activeSelf);
        Assert.NotEqual(more, gameConfigs.ismoreGamesShowing);
        Assert.True(LevelFail.obj.gameObject.activeSelf);
    }

    [Fact]
    public void AdsInitFacebookShareLogsInFirstPlayGamesSignsInAndNoAdsOffAndroid()
    {
        Launch("i\tPlayingForFirstTime\t1");
        Assert.Contains("Facebook: Init -> ready", Log);
        Run("wait 8");
        AdsManager ads = AdsManager.mee;
        // Achievements only trigger sign-in, while the leaderboard is shown.
        string log = Do(() => { ads.ShowAchievements(); ads.ShowLeaderBoard(); });
        Assert.Contains("PlayGames: authenticate", log);
        Assert.DoesNotContain("showAchievements", log);
        Assert.Contains("PlayGames: showLeaderboard", log);

        // Ad calls with argument 2 produce no runActions line within 2 s.
        ads.MenuAd(2); ads.IngameAd(2); ads.LevelCompAd(2); ads.LevelFailAd(2);
        Assert.DoesNotContain("runActions", Run("wait 2"));

        log = Run("click play", "wait 1", "click level0", "wait 1", "button CanonSelection Next", "button CanonSelection BuyCanon 0");
        // Buying cannon 0 logs the Facebook login, then the feed, then the share callback, in that
        // order.
        int login = log.IndexOf("Facebook: Login"), feed = log.IndexOf("Facebook: Feed");
        Assert.True(login >= 0 && feed > login);
        Assert.True(log.IndexOf("myClicksfun FBSHAREDone") > feed);
    }

    [Fact]
    public void PurchasesSetPricesAskInventoryAndOnlyPaidConsumeAddsCoins()
    {
        Launch("i\t" + PlayerPrefManager.totalCoinsHave + "\t2000", "i\tPlayingForFirstTime\t1");
        // A stored price for sku 5 and an owned sku 1 are set before the manager starts, which
        // within 4.8 s inits without querying inventory and saves the prices key.
        GoogleIAB.skuDetails.Add(new GoogleSkuInfo { productId = Sku(5), price = "$9.99" });
        GoogleIAB.ownedPurchases.Add(new GooglePurchase { productId = Sku(1) });
        string log = Run("wait 4.8");
        Assert.Contains("GoogleIAB: init", log);
        Assert.DoesNotContain("queryInventory", log);
        Assert.True(PlayerPrefs.HasKey(InAppPurchaseManager.pricesArrayKey));
        LevelsManager.currentLevel = 1;
        // Consuming sku 1 in game shows "purchasedone" for under 2.5 s. Coins go from 2000 to
        // 12000, and NoAds becomes "true".
        Assert.Contains("consumePurchaseSucceededEvent: " + Sku(1), Run("scene InGame", "wait 0.4"));
        Assert.Equal("purchasedone", Game.Find("alertText").GetComponent<TextMesh>().text);
        Assert.True(Ingamealert.thisobj.activeSelf);
        Run("wait 2.5");
        Assert.False(Ingamealert.thisobj.activeSelf);
        Assert.Equal("$9.99", PlayerPrefs.GetString(Sku(5)));
        Assert.Equal(12000, PlayerPrefs.GetInt(PlayerPrefManager.totalCoinsHave));
        Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));

        PlayerPrefs.SetString(gameConfigs.NoAdsDone, "no");
        Run("scene level selection", "wait 1", "button LevelSelection OpenStore", "wait 1");
        Assert.Equal("$9.99", Game.Find("price5").GetComponent<UnityEngine.UI.Text>().text);
        // An unpaid store purchase fails and queries inventory, leaving coins and NoAds as they
        // were.
        log = Run("button StorePage BuyItem 2", "wait 0.1");
        Assert.Contains("purchaseFailedEvent: purchase not paid", log);
        Assert.Contains("GoogleIAB: queryInventory", log);
        Assert.Equal(12000, PlayerPrefs.GetInt(PlayerPrefManager.totalCoinsHave));
        Assert.Equal("no", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
    }
}
