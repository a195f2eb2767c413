/*
 * Tests for the menu scene, driven through launches and timed commands. The first test checks what
 * the intro logs and how it animates: a menu ad request, a Play Games sign-in and a delayed bird
 * sound. It also checks that one path bird moves and then stops short of the last path point, and
 * that the title and achievement buttons grow from zero scale to one. The second test presses each
 * button and checks that it pulses. It also covers sign-in before the leaderboard, the more-games
 * popup and Escape, and that Play loads the level map.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    static Vector3 Pos(string name) => Game.Find(name).transform.position;
    static float ScaleX(string name) => Game.Find(name).transform.localScale.x;

    [Fact]
    public void IntroFliesPopsInSoundsSignsInOnceAndAsksMenuAd()
    {
        Launch();
        string log = Run("wait 3");
        Assert.Contains("Ads: runActions page=menu", log);
        Assert.Contains("PlayGames: authenticate", log);
        Assert.Contains("sound: source1 plays bird0 after 3.5 s", log);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayingForFirstTime"));
        // At 3 s the ninth bird's clone still sits exactly on the first path point, while the
        // first bird is checked below as already moving.
        Assert.Equal(MenuControl.patharray[0], Pos("pathBird9(Clone)"));
        Run("wait 1");
        Vector3 flying = Pos("pathBird1(Clone)");
        Assert.NotEqual(MenuControl.patharray[0], flying);
        // Between 4 s and 4.7 s the first bird's position still changes, and from 4.7 s to 5.2 s
        // it does not, so it has stopped before the last point of the path array.
        Run("wait 0.7");
        Vector3 stopped = Pos("pathBird1(Clone)");
        Assert.NotEqual(flying, stopped);
        Run("wait 0.5");
        Assert.Equal(stopped, Pos("pathBird1(Clone)"));
        Assert.NotEqual(MenuControl.patharray[MenuControl.patharray.Length - 1], stopped);
        // Both scales are 0 at 5.2 s, and after 2.3 s more they are 1 to three decimals.
        Assert.Equal(0, ScaleX("title") + ScaleX("achievment"));
        Run("wait 2.3");
        Assert.Equal(1, ScaleX("title"), 3);
        Assert.Equal(1, ScaleX("achievment"), 3);

        // A relaunch reuses the same prefs file, so the first-play flag set above is still
        // present, and this time no authenticate line may appear.
        Launch();
        Assert.DoesNotContain("authenticate", Run("wait 2"));
    }

    [Fact]
    public void ButtonsPressPulseSignInThenListAndLoadMap()
    {
        // Starts with the first-play flag already at 1, the state a first launch leaves behind.
        Launch("i\tPlayingForFirstTime\t1");
        Run("wait 3", "click moregames", "wait 5");
        Assert.False(Game.Find("MoregamePop").activeSelf);
        float a = ScaleX("play");
        Run("wait 0.3");
        Assert.True(ScaleX("play") > a && a > 1);

        // Holds the mouse down over the leaderboard's screen point, and the button shrinks below
        // 0.95 and is tinted. Release restores scale 1.
        Host.mousePosition = Camera.main.WorldToScreenPoint(Pos("leaderboard"));
        Host.mouseDown = true;
        Run("wait 0.2");
        Assert.True(ScaleX("leaderboard") < 0.95f);
        Assert.NotEqual(Color.white, Game.Find("leaderboard").GetComponent<SpriteRenderer>().material.color);
        Host.mouseDown = false;
        string log = Run("wait 0.5");
        Assert.Equal(1, ScaleX("leaderboard"), 2);
        // The first release only asks for sign-in, and the next click shows the leaderboard.
        Assert.Contains("PlayGames: authenticate", log);
        Assert.DoesNotContain("showLeaderboard", log);
        Assert.Contains("showLeaderboard", Run("click leaderboard"));
        Assert.Contains("PlayGames: showAchievements", Run("click achievment"));

        Run("click moregames");
        // The popup opens above y 0 over the black background and slides to y 0 within a second.
        // Escape then hides both.
        Assert.True(Game.Find("MoregamePop").activeSelf && Showblackbg.thisRend.enabled && Pos("MoregamePop").y > 0);
        Run("wait 1");
        Assert.Equal(0, Pos("MoregamePop").y, 2);
        Run("key Escape", "wait 1");
        Assert.False(Game.Find("MoregamePop").activeSelf || Showblackbg.thisRend.enabled);

        log = Run("click play");
        Assert.Contains("scene: level selection loaded", log);
        Assert.NotNull(LevelSelection.instance);
    }
}
