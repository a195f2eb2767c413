/*
 * Tests for the prototype scenes. The first chain scene, reached through GameManager, is set up
 * with chosen neighbour skins before a seeded click, so its insert and drop counts can be checked.
 * The second, reached through GameManagerType2, is checked for path-index order, for runs of three
 * bursting, for the colour power and for balls leaving at the path's end. Further tests check that
 * CreatePath samples 101 points and that a follower walks them in steps of at most half a unit.
 * The Follow, Sequences, PutOnPathTest and Test1 demo scenes are checked for drag, tween,
 * placement and clone results. Each scene is loaded after a fresh launch or on top of the one
 * before.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The two older chain scenes, path sampling and following, the tween and drag demos.</summary>
public class PrototypeTests : Play
{
    /// <summary>
    /// Each access reads the live list of the scene now loaded.
    /// </summary>
    static List<BaseElement> Chain1 => GameManager._instance.myBalls;
    static List<BallControlType2> Chain2 => GameManagerType2.Instance.ballsArray;

    /// <summary>The skin the ball inserted by the next click gets after "seed n": the shot's own ball wakes first.</summary>
    static int InsertedSkin(int seed)
    {
        // Repeats the seeding that the "seed n" command does, throws away the first draw and
        // returns the second.
        Random.InitState(seed);
        Random.Range(0, 5);
        return Random.Range(0, 5);
    }

    // Clicks ball4 with each neighbour matching the inserted ball or not.
    string Insert1(bool left, bool right)
    {
        Launch();
        Run("scene GameManager", "wait 4");
        int skin = InsertedSkin(7);
        // Ball index 3 is the left neighbour and index 4 is the clicked ball4. The value (skin +
        // 1) % 5 always differs from skin: for example, skin 4 gives 0.
        Chain1[3].skinIndex = left ? skin : (skin + 1) % 5;
        Chain1[4].skinIndex = right ? skin : (skin + 1) % 5;
        return Run("seed 7", "click ball4", "wait 0.5");
    }

    [Fact]
    public void TypeOneChainInsertsAtTheClickedBallAndDropsAMatchingNeighbour()
    {
        Launch();
        Run("scene GameManager", "wait 4");
        Assert.Equal(10, Chain1.Count);
        var mats = CanonControl.instance.materials.Select(m => m.name).ToList();
        Assert.All(Chain1, b => Assert.Contains(b.GetComponent<Renderer>().material.name, mats));
        // A click at 640,600 is not on a ball, so the count stays 10.
        Run("clickat 640 600", "wait 0.5");
        Assert.Equal(10, Chain1.Count);

        int skin = InsertedSkin(7);
        Chain1[3].skinIndex = skin;
        Chain1[4].skinIndex = (skin + 1) % 5;
        BaseElement left = Chain1[3], hit = Chain1[4];
        float behind = Chain1[5].initTime;
        // Inserting at 4 beside a matching left neighbour removes that neighbour and the new ball,
        // so the count goes from 10 to 11 to 9.
        string log = Run("seed 7", "click ball4", "wait 0.5");
        Assert.Contains("addAtIndex4", log);
        Assert.DoesNotContain("Error", log);
        Assert.Equal(9, Chain1.Count);
        // Unity's == null check is true for the destroyed neighbour. The clicked ball shifts to
        // index 3 and takes the init time of the ball that was behind it, and the names are
        // renumbered ball0 to ball8.
        Assert.True(left == null);
        Assert.Same(hit, Chain1[3]);
        Assert.Equal(behind, hit.initTime);
        Assert.Equal(9, Object.FindObjectsOfType<BaseElement>().Length);
        for (int i = 0; i < 9; i++) Assert.Equal("ball" + i, Chain1[i].name);
    }

    [Fact]
    public void TypeOneMatchOnBothSidesDropsThreeAndNoneDropsNothing()
    {
        Assert.DoesNotContain("Error", Insert1(true, true));
        // With matches on both sides three balls go (10 + 1 − 3 = 8) and myIndex is renumbered 0
        // to 7. With no match the count is 11, and a click on ball0 logs "index exceeded" and
        // still adds a ball, giving 12.
        Assert.Equal(8, Chain1.Count);
        Assert.Equal(Enumerable.Range(0, 8), Chain1.Select(b => b.myIndex));
        Insert1(false, false);
        Assert.Equal(11, Chain1.Count);
        Assert.Contains("index exceeded", Run("click ball0", "wait 0.5"));
        Assert.Equal(12, Chain1.Count);
    }

    [Fact]
    public void TypeTwoChainStepsInsertsAndBurstsARunOfThree()
    {
        Launch();
        Run("scene GameManagerType2", "wait 0.3");
        // After 0.3 s the 20 balls hold path indices 19 down to 0, head first, and 0.7 s later the
        // tail has left index 0.
        Assert.Equal(Enumerable.Range(0, 20).Reverse(), Chain2.Select(b => b.myPathIndex));
        Run("wait 0.7");
        Assert.True(Chain2[19].myPathIndex > 0);
        Run("clickat 440 360", "wait 0.5");
        Assert.Equal(20, Chain2.Count);

        int c = CanonType2.newBallSkin;
        // Slots 8 and 9 take the cannon colour c, and the others get c + 3, c + 2 and c + 3 (mod
        // 4), never c. Inserting at 9 makes a run of three, so the count goes 20 + 1 − 3 = 18.
        // After 1.5 s the path indices close up again, one apart.
        for (int i = 7; i < 12; i++) Chain2[i].colorIndex = i == 8 || i == 9 ? c : (c + i) % 4;
        string log = Run("click ball9");
        Assert.Contains("BallShootAt= 9", log);
        Assert.Contains("Last matched ball", log);
        Assert.Equal(18, Chain2.Count);
        Assert.True(Game.Find("SmallBlast(Clone)").activeSelf);
        Run("wait 1.5");
        for (int i = 1; i < 18; i++) Assert.Equal(Chain2[i - 1].myPathIndex - 1, Chain2[i].myPathIndex);
        Assert.Equal(18, Object.FindObjectsOfType<BallControlType2>().Length);
    }

    [Fact]
    public void TypeTwoInsertOnTheFirstSlotColourPowerAndAWholeChainBurst()
    {
        Launch();
        Run("scene GameManagerType2", "wait 0.3");
        // The colours alternate c + 1 and c + 2 (mod 4), so nothing matches, and the count is 21
        // with no gap in the path indices.
        for (int i = 0; i < 20; i++) Chain2[i].colorIndex = (CanonType2.newBallSkin + 1 + i % 2) % 4;
        Assert.DoesNotContain("Error", Run("click ball10", "wait 0.2"));
        Assert.Equal(21, Chain2.Count);
        for (int i = 1; i < 21; i++) Assert.Equal(Chain2[i - 1].myPathIndex - 1, Chain2[i].myPathIndex);

        Launch();
        Run("scene GameManagerType2", "wait 1");
        // With colours i % 4, each index belongs to five balls, and the colour shot drops the
        // count by five, to 15.
        for (int i = 0; i < 20; i++) Chain2[i].colorIndex = i % 4;
        CanonType2.currentBallType = CanonType2.ballType.color;
        Run("click ball5");
        Assert.Equal(15, Chain2.Count);
        Assert.Equal(15, Object.FindObjectsOfType<BallControlType2>().Length);
        Vector3 tail = Chain2[14].transform.position;
        Run("wait 0.5");
        Assert.NotEqual(tail, Chain2[14].transform.position);

        Launch();
        Run("scene GameManagerType2", "wait 1");
        // Every ball in the cannon colour lets one shot burst the whole chain, leaving it empty.
        foreach (var b in Chain2) b.colorIndex = CanonType2.newBallSkin;
        Assert.DoesNotContain("Error", Run("click ball5", "wait 0.5"));
        Assert.Empty(Chain2);
    }

    [Fact]
    public void TypeTwoPairDoesNotBurstAndTheLastSlotRemovesBalls()
    {
        Launch();
        Run("scene GameManagerType2", "wait 1");
        int c = CanonType2.newBallSkin;
        // A single ball of colour c at slot 5 makes only a pair, so the inserted ball stays at 5
        // and the count is 21. Over 12.5 s and then 5 s more, the balls leave at the path's end
        // until none remain.
        for (int i = 0; i < 20; i++) Chain2[i].colorIndex = (c + 1 + i % 2) % 4;
        Chain2[5].colorIndex = c;
        Run("click ball5");
        Assert.Equal(21, Chain2.Count);
        Assert.Equal(c, Chain2[5].colorIndex);
        Run("wait 12.5");
        Assert.InRange(Chain2.Count, 1, 20);
        Assert.All(Chain2, b => Assert.True(b.myPathIndex < 100));
        Run("wait 5");
        Assert.Empty(Chain2);
    }

    [Fact]
    public void PathIsSampledAndWalkedInHalfUnitSteps()
    {
        Launch();
        Run("scene CreatePath", "wait 2");
        // 101 samples end at (6, 0, 0). The follower starts at (−6, −4, 0) and moves between 0.05
        // and 0.5 units every 0.1 s, until it reaches sample 100.
        var poses = CreatePath.createdPointsPoses;
        Assert.Equal(101, poses.Count);
        Assert.Equal(new Vector3(6, 0, 0), poses[100]);
        Transform f = Game.Find("Follower").transform;
        Assert.Equal(new Vector3(-6, -4, 0), f.position);
        Vector3 last = f.position;
        for (int i = 0; i < 10; i++)
        {
            Run("wait 0.1");
            Assert.InRange(Vector3.Distance(last, f.position), 0.05f, 0.5001f);
            last = f.position;
        }
        Run("wait 30");
        Assert.Equal(poses[100], f.position);
        Assert.Equal(100, f.GetComponent<FollowMyPoints>().pointToReach);
    }

    [Fact]
    public void DemosFollowDragTweenPathAndCloneOnce()
    {
        Launch();
        Run("scene Follow", "wait 2.5");
        Transform target = Game.Find("Target").transform, follower = Game.Find("Follower").transform;
        Assert.Equal(target.position, follower.position);
        Run("drag 100 100 300 100");
        Assert.Equal(new Vector3(3, 2, 0), target.position);
        // The target is expected at the world point for screen x 416 rather than the drag's end x
        // of 400. The follower catches up within 2.1 s.
        Run("drag 840 504 400 200");
        Vector3 moved = target.position;
        Assert.True(Vector3.Distance(moved, Camera.main.ScreenToWorldPoint(new Vector3(416, 200, 10))) < 0.01f);
        Run("wait 2.1");
        Assert.Equal(moved, follower.position);

        Run("scene Sequences", "wait 5");
        Transform cube = Game.Find("Cube").transform;
        // The cube is at x = 3 and near-zero blue after 5 s. It has turned 44° to 45° in y 2 s
        // later and is at x = −3 after 2 s more.
        Assert.True(Mathf.Abs(cube.position.x - 3) < 0.01f);
        Assert.True(cube.GetComponent<Renderer>().material.color.b < 0.1f);
        Run("wait 2");
        Assert.InRange(cube.eulerAngles.y, 44, 45.01f);
        Run("wait 2");
        Assert.True(Mathf.Abs(cube.position.x + 3) < 0.01f);

        Assert.Contains("(4.0, -1.0, 0.0)", Run("scene PutOnPathTest", "wait 0.1"));
        Assert.Equal(new Vector3(4, -1, 0), Game.Find("PutOnPathTest").transform.position);

        // Test1 ends with three Test1 components, and a Tile0 clone sits at z −1.2.
        Run("scene Test1", "wait 0.2");
        Assert.Equal(3, Object.FindObjectsOfType<Test1>().Length);
        Assert.Equal(new Vector3(0, 0, -1.2f), Game.Find("Tile0(Clone)").transform.position);
    }
}
