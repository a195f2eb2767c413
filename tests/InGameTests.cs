/*
 * Plays the InGame scene through scripted Run steps and checks the bird chain, the cannon, powers,
 * boosters, pausing, help slides and the win and fail flow. Each test begins with StartLevel or
 * Level1Running, which load the level with a fixed seed so that colours repeat between runs.
 * Chain() rebuilds the chain's order from the lead bird back, and most checks compare it before
 * and after a shot. Tests force a case by setting game statics directly, such as
 * CanonType3.newBallSkin, the WinConditions targets or timeLeft, and then let time pass with
 * waits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level from its start to its end, and the chain's rules.</summary>
public class InGameTests : Play
{
    /// <summary>
    /// The statics are set after Launch and before the scene load, so the level starts with them;
    /// seed 3 comes ahead of the load so the chain's colours repeat.
    /// </summary>
    void StartLevel(int level, int canon = 0, params string[] prefs)
    {
        Launch(prefs);
        LevelsManager.currentLevel = level;
        CanonSelection.selectedCanon = canon;
        Run("seed 3", "scene InGame");
    }

    /// <summary>
    /// GameObject.Find sees only active objects, so a bird that is missing or inactive makes this
    /// throw.
    /// </summary>
    static BallController Ball(string name) => GameObject.Find(name).GetComponent<BallController>();

    /// <summary>The chain from its lead bird back to its tail.</summary>
    static List<BallController> Chain()
    {
        // Starts at the first bird found with no nextball and follows prevball until it is null or
        // destroyed. If several birds have no nextball, only one of them is walked, and no birds
        // give an empty list.
        var chain = new List<BallController>();
        for (var b = Object.FindObjectsOfType<BallController>().FirstOrDefault(x => x.nextball == null); b != null;
             b = b.prevball ? b.prevball.GetComponent<BallController>() : null) chain.Add(b);
        return chain;
    }

    /// <summary>Level 1 with all its thirty birds in: seed 3 gives Ball0..Ball4 the colours 0 1 0 0 2.</summary>
    void Level1Running()
    {
        StartLevel(1);
        // Thirteen seconds lets all thirty birds in; the tests built on this aim their shots by
        // these five colours.
        Run("wait 13");
        Assert.Equal(new[] { 0, 1, 0, 0, 2 }, Chain().Take(5).Select(b => b.bcolor));
    }

    [Fact]
    public void LevelStartsWithItsTargetsChainAndCannon()
    {
        StartLevel(3, 2);
        Assert.Contains("startDelay is 5.5", Run("wait 1"));
        Assert.Equal("Survive till the end of time and score the target", GameObject.Find("targetText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("01:00", GameObject.Find("time").GetComponent<UnityEngine.UI.Text>().text);
        // Four seconds in, the target page is gone while checkVal is still 0.15 and the cannon is
        // off; both have changed by nine seconds.
        Run("wait 3");
        Assert.False(Game.Find("LevelTargetPage").activeSelf);
        Assert.Equal(0.15f, BallController.checkVal);
        Assert.False(CanonType3.isCanonActive);
        Run("wait 2");
        Assert.True(GameObject.Find("pathShow(Clone)"));
        // The lead's targetindex must grow by more than five in the next three seconds, so the
        // chain is moving.
        int lead = Chain()[0].targetindex;
        Run("wait 3");
        var chain = Chain();
        Assert.InRange(chain.Count, 25, 30);
        Assert.True(chain[0].targetindex > lead + 5);
        Assert.All(chain.Zip(chain.Skip(1)), p => Assert.InRange(Vector3.Distance(p.First.transform.position, p.Second.transform.position), 0.8f, 1.4f));
        Assert.All(chain, b => Assert.InRange(b.bcolor, 0, 3));
        Assert.Equal(0.03f, BallController.checkVal);
        Assert.True(CanonType3.isCanonActive);
        Assert.True(GameObject.Find("canon2") && !GameObject.Find("canon0"));
        Assert.True(GameObject.Find("ballUpNext").GetComponent<Renderer>().enabled);
        // Each preview object must show, by material name, the ballMats entry the cannon holds for
        // its slot.
        Assert.Equal(new[] { CanonType3.newBallSkin, CanonType3.nextNewBallSkin, CanonType3.UpnextNewBallSkin }.Select(i => GameController3.obj.ballMats[i].name),
            new[] { "ballNow", "ballNext", "ballUpNext" }.Select(n => GameObject.Find(n).GetComponent<Renderer>().sharedMaterial.name));
    }

    [Fact]
    public void ClickedBirdTakesTheShotIntoTheChain()
    {
        Level1Running();
        int count = Chain().Count, loaded = CanonType3.newBallSkin;
        // The shot takes the name Ball plus the old count and must land within two places of
        // Ball20.
        string log = Run("click Ball20", "wait 0.6");
        Assert.Contains("addBall at Ball20", log);
        var chain = Chain();
        Assert.Equal(count + 1, chain.Count);
        int at = chain.FindIndex(b => b.name == "Ball20");
        Assert.Contains(chain.Skip(at - 2).Take(5), b => b.name == "Ball" + count && b.bcolor == loaded);
        Assert.False(GameObject.Find("DummyBall(Clone)"));
    }

    [Fact]
    public void ThreeOfAColourFlyAwayTwoDoNot()
    {
        Level1Running();
        int count = Chain().Count;
        // Colours start 0 1 0 0 2. The colour-1 shot at Ball3 forms no run of three, so one bird
        // is added and the score stays 0. The colour-0 shot at Ball2 clears three zeros, so two
        // added less three removed leaves count - 1, scoring 60.
        CanonType3.newBallSkin = 1;
        Ball("Ball3").AddBallHere("Back");
        Run("wait 0.5");
        Assert.Equal(count + 1, Chain().Count);
        Assert.Equal(0, WinConditions.levelScore);
        CanonType3.newBallSkin = 0;
        Ball("Ball2").AddBallHere("Front");
        Run("wait 0.5");
        Assert.Equal(count - 1, Chain().Count);
        Assert.Equal(60, WinConditions.levelScore);
        Assert.Equal(new[] { 3, 0, 6, 0, 0 }, WinConditions.targBallsData);
        Assert.Equal(3, Object.FindObjectsOfType<BirdFlyAnim>().Length);
    }

    [Fact]
    public void MatchingGapPullsBackAndScoresCombo()
    {
        Level1Running();
        // With Ball4 recoloured to 1, clearing the three zeros leaves colour 1 on both sides of
        // the gap. The front part then runs back ("ppp") with the cannon off until the join scores
        // the combo.
        Ball("Ball4").bcolor = 1;
        CanonType3.newBallSkin = 0;
        Ball("Ball2").AddBallHere("Front");
        Run("wait 0.5");
        Assert.Equal("ppp", Ball("Ball1")._dir);
        Assert.False(CanonType3.isCanonActive);
        Run("wait 1.5");
        Assert.Equal(60 + 100 + 5 * 20, WinConditions.levelScore);
        Assert.True(GameObject.Find("Combo(Clone)"));
        Assert.Equal("f", Ball("Ball0")._dir);
        Assert.True(CanonType3.isCanonActive);
    }

    [Fact]
    public void InsertingAtThePathStartKeepsBirdsOnThePath()
    {
        StartLevel(1);
        // Ball1 is on the first path point here, and a shot behind Ball0 must leave it there.
        Run("wait 2.05");
        CanonType3.newBallSkin = 1;
        Ball("Ball0").AddBallHere("Back");
        Assert.Equal(GameController3.patharray[0], Ball("Ball1").transform.position);

        StartLevel(1);
        // The tail is at targetindex 1; once pushed back by a shot behind the bird ahead of it, it
        // must stay within 0.1 of the first path point.
        Run("wait 6.1");
        BallController tail = Chain().Last();
        Assert.Equal(1, tail.targetindex);
        tail.nextball.GetComponent<BallController>().AddBallHere("Back");
        Run("wait 0.05");
        Assert.InRange(Vector3.Distance(GameController3.patharray[0], tail.transform.position), 0, 0.1f);
    }

    [Fact]
    public void CannonOffersOnlyColoursLeftOnTheChain()
    {
        Level1Running();
        foreach (var b in Chain()) b.bcolor = 2;
        CanonType3.newBallSkin = 0;
        // With only colour 2 on the chain, both the loaded colour and the up-next colour must
        // become 2.
        CanonType3.instance.ValidateBallColor();
        Assert.Equal(new[] { 2, 2 }, new[] { CanonType3.newBallSkin, CanonType3.UpnextNewBallSkin });
    }

    [Fact]
    public void PowerUpAppearsAfterTwelveRemovalsAndLoadsTheCannon()
    {
        Level1Running();
        // Setting the counter to twelve lets the next shot bring the power-up without playing
        // through twelve removals.
        GameController3.totalDestoys = 12;
        Run("click Ball20", "wait 1");
        PowerUp power = Object.FindObjectOfType<PowerUp>();
        Assert.Contains(power.transform.position, PowerUpsManager.Instance.powerPoses.Select(p => p.position));
        var type = power.thisType;
        // Collecting it loads the cannon by its type, with NORMAL for any type but blast and
        // color. The same object returns after the next such shot, and 1.5 s later no active
        // PowerUp is left.
        Run("wait 5", "click PowerUp(Clone)", "wait 0.5");
        Assert.False(power.gameObject.activeSelf);
        Assert.Equal(type == PowerUp.ballType.blast ? CanonType3.ballType.BLAST : type == PowerUp.ballType.color ? CanonType3.ballType.COLORBOMB : CanonType3.ballType.NORMAL, CanonType3.currentBallType);
        GameController3.totalDestoys = 12;
        Run("click Ball25", "wait 7.5");
        Assert.True(power.gameObject.activeSelf);
        Run("wait 1.5");
        Assert.Null(Object.FindObjectOfType<PowerUp>());
    }

    [Fact]
    public void PowersBombBlastFreezeAndReverse()
    {
        Level1Running();
        CanonType3.currentBallType = CanonType3.ballType.COLORBOMB;
        Ball("Ball5").AddBallHere("Front");
        Run("wait 0.1");
        Assert.DoesNotContain(Chain(), b => b.bcolor == 1);
        var chain = Chain();
        CanonType3.currentBallType = CanonType3.ballType.BLAST;
        // The blast at chain[6] removes indices 4 to 8, five birds, so the rest read chain[0..3]
        // and then chain[9] on.
        chain[6].AddBallHere("Front");
        Run("wait 0.1");
        Assert.Equal(chain.Take(4).Concat(chain.Skip(9)).Select(b => b.name), Chain().Take(chain.Count - 5).Select(b => b.name));
        // Freeze lasts about five seconds and backPower about one; after that the lead moves
        // forward again and the cannon is NORMAL.
        PowerUpsManager.Instance.ExecutePower(new PowerUp { thisType = PowerUp.ballType.freez });
        Assert.True(BallController.isFreeze && Chain()[0].freezeRender.gameObject.activeSelf);
        Run("wait 5.1");
        Assert.False(BallController.isFreeze || Chain()[0].freezeRender.gameObject.activeSelf);
        PowerUpsManager.Instance.ExecutePower(new PowerUp { thisType = PowerUp.ballType.backPower });
        Assert.Equal("baackk", Chain()[0]._dir);
        Run("wait 1.1");
        Assert.Equal("f", Chain()[0]._dir);
        Assert.Equal(CanonType3.ballType.NORMAL, CanonType3.currentBallType);
    }

    [Fact]
    public void BoosterCostsCoinsAndNeedsEnough()
    {
        // From 250 coins the blast booster costs 100, leaving 150. While a blast is loaded the
        // colour booster does nothing. The blast booster then stays not interactable until a click
        // on the field and a second pass, after which it costs 100 more. With 50 left, the colour
        // booster opens the paused store without charging.
        StartLevel(1, 0, "i\t" + PlayerPrefManager.totalCoinsHave + "\t250");
        Run("wait 7", "button boosterBlast SelectPowerUp false");
        Assert.Equal(CanonType3.ballType.BLAST, CanonType3.currentBallType);
        Assert.Equal(7, CanonType3.newBallSkin);
        Assert.Equal(150, StoreManager.GetCoins());
        Run("button boosterColor SelectPowerUp false");
        Assert.Equal(CanonType3.ballType.BLAST, CanonType3.currentBallType);
        Assert.False(GameObject.Find("StorePage"));
        CanonType3.currentBallType = CanonType3.ballType.NORMAL;
        Assert.Contains("button boosterBlast is not interactable", Run("button boosterBlast SelectPowerUp false"));
        Assert.Equal(150, StoreManager.GetCoins());
        Run("clickat 640 400", "wait 1", "button boosterBlast SelectPowerUp false");
        Assert.Equal(50, StoreManager.GetCoins());
        CanonType3.currentBallType = CanonType3.ballType.NORMAL;
        Run("button boosterColor SelectPowerUp false");
        Assert.True(GameObject.Find("StorePage") && GameController3.isGamePause);
        Assert.Equal(50, StoreManager.GetCoins());
    }

    [Fact]
    public void ChainAtTheEndOffersContinueThenFails()
    {
        StartLevel(1, 0, "i\t" + PlayerPrefManager.totalCoinsHave + "\t1500");
        // By 44 s the chain reaches the end. The first continue costs 1000 of the 1500 and runs
        // the chain back; the second finds only 500 and opens the store. Declining both lets the
        // chain run in until the level fails with no birds left.
        Run("wait 44");
        Assert.True(GameObject.Find("LFAlert") && GameController3.isGamePause);
        Run("button LFAlert ContinueLF", "wait 0.5");
        Assert.Equal(500, StoreManager.GetCoins());
        Assert.Equal("baackk", Chain()[0]._dir);
        Run("wait 12");
        Assert.True(GameObject.Find("LFAlert"));
        Run("button LFAlert ContinueLF", "wait 0.5");
        Assert.True(GameObject.Find("StorePage"));
        Run("button StorePage CloseMe", "wait 10", "button LFAlert CloseMe", "wait 25");
        Assert.True(GameController3.isLevelFail && GameObject.Find("LevelFailNew"));
        Assert.Empty(Chain());
        Assert.Contains("scene: InGame loaded", Run("button LevelFailNew Retry", "wait 1"));
    }

    [Fact]
    public void MeetingTheTargetsCompletesTheLevelOnce()
    {
        Level1Running();
        // Lowering the target to three colour-0 birds lets one triple finish the level. The
        // "-------------" line marks completion and must not come again on a second check. Each
        // lit star adds 30 coins to the 500, and levelsUnlocked becomes 2.
        WinConditions.targBallsData = new[] { 3, 0, 0, 0, 0 };
        CanonType3.newBallSkin = 0;
        Ball("Ball2").AddBallHere("Front");
        Assert.Contains("-------------", Run("wait 1"));
        Assert.True(GameController3.isLevelComplete && GameObject.Find("LCALert"));
        string log = Run("wait 3");
        int stars = LevelComplete.obj.stars.Count(s => s.activeSelf);
        Assert.Contains(" random Stars " + stars, log);
        Assert.Contains("submitScore", log);
        Assert.Equal((30 * stars).ToString(), GameObject.Find("winCoins").GetComponent<UnityEngine.UI.Text>().text);
        Run("wait 5");
        Assert.Equal(500 + 30 * stars, StoreManager.GetCoins());
        Assert.False(Ingamealert.thisobj.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(PlayerPrefManager.levelsUnlocked));
        WinConditions.CheckTargetCompleteStatus();
        Assert.DoesNotContain("-------------", Run("wait 3"));
        Assert.Contains("scene: level selection loaded", Run("button LevelComNew NextLevel", "wait 1"));

        // Leaving the win page before its count ends still adds the whole reward.
        int coins = StoreManager.GetCoins();
        Level1Running();
        WinConditions.targBallsData = new[] { 3, 0, 0, 0, 0 };
        CanonType3.newBallSkin = 0;
        Ball("Ball2").AddBallHere("Front");
        Run("wait 3.6");
        stars = LevelComplete.obj.stars.Count(s => s.activeSelf);
        Run("button LevelComNew NextLevel", "wait 1");
        Assert.Equal(coins + 30 * stars, StoreManager.GetCoins());
    }

    [Fact]
    public void TargetsCountDownAndTimeDecidesWinOrFail()
    {
        // With no target birds left and 200 points, the level still waits for time to run out
        // before it completes. The second run lets time end with the targets unmet, and the level
        // fails.
        StartLevel(3);
        Run("wait 7");
        WinConditions.decreaseTarget(4);
        Assert.Equal(0, WinConditions.TargetBallsLeft());
        WinConditions.AddScore(200);
        WinConditions.CheckTargetCompleteStatus();
        Assert.False(GameController3.isLevelComplete);
        WinConditions.timeLeft = 0.1f;
        Run("wait 0.5");
        Assert.True(GameController3.isLevelComplete);

        StartLevel(3);
        Run("wait 7");
        WinConditions.timeLeft = 0.1f;
        Run("wait 0.5");
        Assert.True(GameController3.isLevelFail && !GameController3.isLevelComplete && GameObject.Find("LevelFailNew"));
    }

    [Fact]
    public void PauseStopsTheChainAndCannonMovesToABase()
    {
        Level1Running();
        Run("button UI PauseGame", "wait 1");
        Assert.True(GameObject.Find("PausePop"));
        // While paused the lead must not move. A click on a cannon base moves the cannon there
        // without firing, so the count holds.
        Vector3 lead = Chain()[0].transform.position;
        Run("wait 1");
        Assert.Equal(lead, Chain()[0].transform.position);
        Run("key Escape", "wait 1");
        Assert.False(GameObject.Find("PausePop") || GameController3.isGamePause);
        Assert.NotEqual(lead, Chain()[0].transform.position);
        int count = Chain().Count;
        Run("click canon base left", "wait 1");
        Assert.Equal(GameObject.Find("canon base left").transform.position, CanonType3.instance.transform.position);
        Assert.Equal(count, Chain().Count);
        Run("button UI PauseGame", "wait 1", "button PausePop ResumeGame", "wait 0.5");
        Assert.False(GameController3.isGamePause);
        Assert.Contains("scene: InGame loaded", Run("button UI PauseGame", "button PausePop Retry", "wait 1"));
        Assert.Contains("scene: menu loaded", Run("button UI PauseGame", "button PausePop GoHome", "wait 1"));
    }

    [Fact]
    public void HelpSlidesStopTimeThenFirstShotHint()
    {
        StartLevel(0);
        Run("wait 1");
        // Level 0's help slides stop time. Five NextSlide presses pass them and show the
        // first-shot hint, which keeps the game paused until a click on the field. Level 8 opens
        // at slide 3.
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameObject.Find("helpSlide0"));
        for (int i = 0; i < 5; i++) Run("button IngameHelp NextSlide");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("firstShotHint") && GameObject.Find("helpPatch") && GameController3.isGamePause);
        Run("wait 3", "clickat 640 500", "wait 1.5");
        Assert.False(GameObject.Find("firstShotHint") || GameController3.isGamePause);

        StartLevel(8);
        Run("wait 1");
        Assert.True(GameObject.Find("helpSlide3") && Time.timeScale == 0);
    }

    [Fact]
    public void PooledEffectsPlayAndReturn()
    {
        Level1Running();
        CanonType3.newBallSkin = 0;
        Ball("Ball2").AddBallHere("Front");
        Run("wait 0.3");
        var blast = Object.FindObjectOfType<BlastEffect>();
        // The blast effect's material follows the cleared colour, red for colour 0 and green for
        // colour 2, and the next triple reuses the same hidden object.
        Assert.Equal("red", blast.myRend.material.name);
        Assert.All(Object.FindObjectsOfType<BirdFlyAnim>(), f => Assert.Equal(new[] { true, false, false, false, false, false }, f.birdAnims.Select(a => a.activeSelf)));
        Assert.True(blast.GetComponentInChildren<ParticleSystem>().isPlaying);
        Run("wait 1.5");
        Assert.False(blast.gameObject.activeSelf);
        CanonType3.newBallSkin = 2;
        Ball("Ball9").AddBallHere("Front");
        Run("wait 0.25");
        Assert.True(blast.gameObject.activeSelf);
        Assert.Equal("green", blast.myRend.material.name);
        Assert.InRange(blast.GetComponentInChildren<BlastScore>().transform.localPosition.z, -4, -1);
        Assert.True(GameObject.Find("AdsManager"));
        Assert.False(Game.Find("Showblackbg").GetComponent<ICanvasRaycastFilter>().IsRaycastLocationValid(new Vector2(640, 360), Camera.main));
    }
}
