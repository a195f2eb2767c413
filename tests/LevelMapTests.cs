/*
 * Checks the level-selection map: which levels show locks for the saved progress, how the map
 * scrolls under a drag and settles, how a level opens cannon selection, and the settings, store
 * and pop-up pages reached from the map. Map() relaunches with the given prefs and loads the map
 * scene, so each part of a test starts from that state. The small helpers read the lock flags, the
 * map's x position, and the text and active state of named objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelMapTests : Play
{
    string Map(params string[] prefs)
    {
        Launch(prefs);
        return Run("scene level selection", "wait 0.5");
    }

    static bool[] Locks() => LevelSelection.instance.levels.Select(l => l.lockObject.activeSelf).ToArray();
    static float MapX => LevelSelection.instance.levelsObject.transform.position.x;
    static string Text(string name) => Game.Find(name).GetComponent<Text>().text;
    static bool Active(string name) => Game.Find(name).activeSelf;

    [Fact]
    public void SavedProgressOpensLevelsDragScrollsClickOpensCanons()
    {
        Map();
        // A fresh save opens only level0, and clicking the locked level1 opens nothing.
        Assert.Equal(new[] { false, true, true, true, true, true, true, true, true }, Locks());
        Run("click level1");
        Assert.False(Active("CanonSelection"));

        float x = MapX;
        // A short drag left moves the map at once, and it keeps gliding after release. A drag
        // right past the start lets x rise above 0, and it eases back to 0 within three seconds.
        Run("drag 700 500 680 500");
        float dragged = MapX;
        Run("wait 0.3");
        Assert.True(dragged < x && MapX < dragged);
        Run("drag 300 500 700 500");
        Assert.True(MapX > 0);
        Run("wait 3");
        Assert.Equal(0, MapX, 2);

        // With levelsUnlocked 2, levels 0 to 2 are open; once cannon selection is open, clicking
        // level1 does not change currentLevel.
        Map("i\t" + PlayerPrefManager.levelsUnlocked + "\t2");
        Assert.Equal(new[] { false, false, false, true }, Locks().Take(4));
        Run("click level2", "wait 1");
        Assert.True(Active("CanonSelection"));
        Assert.Equal(2, LevelsManager.currentLevel);
        Run("click level1");
        Assert.Equal(2, LevelsManager.currentLevel);
    }

    [Fact]
    public void AllLevelsDoneOpensEveryLevel()
    {
        Assert.Contains("Levels Unlocked=9", Map("i\t" + PlayerPrefManager.levelsUnlocked + "\t9"));
        Assert.DoesNotContain(true, Locks());
        Assert.Equal(-12, MapX);
    }

    [Fact]
    public void LockedCanonSharesUnlocksAndPlays()
    {
        Map();
        Run("click level0", "wait 1");
        // Canon 0 is owned (Play). Canon 1 is locked behind a Facebook share and turns to Play
        // about two seconds after it; canon 2 is behind a Whatsapp share. After a relaunch canon 1
        // is still Play, and BuyCanon starts the game with it.
        Assert.Equal("Play", Text("amntTxt"));
        Assert.False(Active("canonPrev"));
        Run("button CanonSelection Next");
        Assert.Equal("Share", Text("amntTxt"));
        Assert.Contains("Facebook: Feed", Run("button CanonSelection BuyCanon 0", "wait 1.9"));
        Assert.Equal("Share", Text("amntTxt"));
        Run("wait 0.2");
        Assert.Equal("Play", Text("amntTxt"));
        Run("button CanonSelection Next");
        Assert.False(Active("canonNext"));
        Assert.Contains("shareWhatsapp", Run("button CanonSelection BuyCanon 0", "wait 2.1"));

        Launch();
        Run("scene level selection", "wait 0.5", "click level0", "wait 1", "button CanonSelection Next");
        Assert.Equal("Play", Text("amntTxt"));
        Assert.Contains("scene: InGame loaded", Run("button CanonSelection BuyCanon 0", "wait 0.1"));
        Assert.Equal(1, CanonSelection.selectedCanon);
    }

    [Fact]
    public void SettingsMuteMusicAndSoundHelpAndHome()
    {
        Map();
        Run("button LevelSelection OpenSettings", "wait 1", "button SettingsPage OnOffMusic");
        // Music off mutes and disables both music sources. With sound off no "sound:" lines are
        // logged, and both choices are saved as 0.
        AudioSource music = Game.Find("music1").GetComponent<AudioSource>();
        Assert.True(music.mute && !music.enabled);
        Assert.Equal(SettingsPage.obj.offTexture, SettingsPage.obj.musicBtnImage.overrideSprite);
        Assert.True(RPlayer.obj.MUSICSOURCE.mute && !RPlayer.obj.MUSICSOURCE.enabled);
        Assert.DoesNotContain("sound:", Run("button SettingsPage OnOffSound", "button SettingsPage CloseMe", "wait 1", "button LevelSelection OpenStore", "wait 1"));
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefManager.musicKEY) + PlayerPrefs.GetInt(PlayerPrefManager.soundsKey));

        string Restart()
        {
            // Returns only the log written since the relaunch, cut at the Log length taken before
            // it.
            int from = Log.Length;
            Launch();
            Run("wait 8", "click achievment", "scene level selection", "wait 0.5", "button LevelSelection OpenSettings", "wait 1");
            return Log.Substring(from);
        }
        Assert.DoesNotContain("sound:", Restart());
        Assert.Equal(SettingsPage.obj.offTexture, SettingsPage.obj.soundBtnImage.overrideSprite);
        // Switching both back on plays music1, rmusic and source4, and a relaunch keeps them on.
        string log = Run("button SettingsPage OnOffMusic", "button SettingsPage OnOffSound");
        Assert.Contains("sound: music1 plays", log);
        Assert.Contains("sound: rmusic plays", log);
        Assert.Contains("source4 plays", log);
        log = Restart();
        Assert.Contains("sound: music1 plays", log);
        Assert.Contains("source4 plays", log);
        Run("button SettingsPage showHelp", "wait 1");
        Assert.False(Active("SettingsPage"));
        Assert.True(Active("HelpPopup"));
        Run("button HelpPopup CloseMe", "wait 1", "button SettingsPage GoHome");
        Assert.Contains("scene: menu loaded", Run("wait 0.1"));
    }

    [Fact]
    public void StoreShowsPricesAndCoinsAndBuyFailsUnpaid()
    {
        // The saved price for the second SKU shows as price1, while the first item shows Buy. A
        // failed purchase logs its failure before the inventory query and leaves the 500 coins.
        Map("s\t" + InAppPurchaseManager.allSkus[1] + "\t%24%201.99");
        Assert.Equal("500", Text("CoinsStatus"));
        Run("button LevelSelection OpenStore");
        Assert.Equal("Buy", Text("price0"));
        Assert.Equal("$ 1.99", Text("price1"));
        string log = Run("button StorePage BuyItem 2", "wait 0.1");
        Assert.Contains("purchaseProduct " + InAppPurchaseManager.allSkus[2], log);
        Assert.True(log.IndexOf("queryInventory") > log.IndexOf("purchaseFailedEvent"));
        Assert.Equal("500", Text("CoinsStatus"));
        Assert.Equal(500, StoreManager.GetCoins());

        Map("i\t" + PlayerPrefManager.totalCoinsHave + "\t750");
        Assert.Equal("750", Text("CoinsStatus"));
    }

    [Fact]
    public void OverlayWhileLoadingEscapeReopensPreviousPopupDimAndSlides()
    {
        Launch();
        Game.Find("play").SendMessage("OnMouseUpAsButton");
        // The loading overlay shows as soon as play is pressed and hides once the map scene has
        // loaded.
        GameObject overlay = Game.Find("Canvas_Loading(Clone)");
        Assert.True(overlay.activeSelf);
        Assert.Contains("scene: level selection loaded", Run("wait 0.1"));
        Assert.False(overlay.activeSelf);

        Run("wait 0.5", "button LevelSelection OpenStore", "wait 0.05");
        Assert.True(Showblackbg.thisRend.enabled);
        Transform page = StorePage.obj.transform, btn = StorePage.obj.btns[0].transform;
        // The store slides down from above and scales its buttons in one after another: at 0.6 s
        // the first is showing while btns[5] is still at 0, and later the first grows past 1.
        Assert.True(page.localPosition.y > 0 && btn.localScale.x == 0);
        Run("wait 0.6");
        Assert.Equal(0, page.localPosition.y, 3);
        Assert.True(btn.localScale.x > 0 && StorePage.obj.btns[5].transform.localScale.x == 0);
        Run("wait 3");
        Assert.True(btn.localScale.y > 1);

        Run("button LevelSelection OpenSettings", "wait 1");
        Assert.False(Active("StorePage"));
        // Escape closes settings, and about 0.6 s later the store it covered reopens with the dim;
        // a second Escape closes both the store and the dim.
        Run("key Escape", "wait 0.4");
        Assert.False(Active("SettingsPage") || Active("StorePage"));
        Run("wait 0.2");
        Assert.True(Active("StorePage") && Showblackbg.thisRend.enabled);
        Run("key Escape", "wait 1");
        Assert.False(Active("StorePage") || Showblackbg.thisRend.enabled);
    }
}
