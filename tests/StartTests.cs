/*
 * Follows the whole start path with one command script: launch, the menu, Play, level0, buying
 * cannon 0, five help slides and a click into play. It then checks the scene-load lines and that
 * no "Error" was logged. Finally it finds the lead ball and checks that its target index grows
 * over 2 s while more than 15 balls exist.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start's path: menu, level map, cannon selection, the first level with its chain moving.</summary>
public class StartTests : Play
{
    [Fact]
    public void MenuToFirstLevelWithItsChainMoving()
    {
        Launch();
        string log = Run("wait 8", "click play", "wait 2", "click level0", "wait 1", "button CanonSelection BuyCanon 0", "wait 3",
            "button IngameHelp NextSlide", "button IngameHelp NextSlide", "button IngameHelp NextSlide", "button IngameHelp NextSlide",
            "button IngameHelp NextSlide", "wait 3", "clickat 640 400", "wait 10");
        Assert.Contains("scene: level selection loaded", log);
        Assert.Contains("add this Name CanonSelection", log);
        Assert.Contains("scene: InGame loaded", log);
        Assert.DoesNotContain("Error", log);
        // The lead ball is the only one with no next ball. Single throws if there are none or
        // several.
        var lead = Object.FindObjectsOfType<BallController>().Single(b => b.nextball == null);
        int at = lead.targetindex;
        Assert.Contains("BallController bcolor=", Run("wait 2", "show " + lead.name));
        Assert.True(lead.targetindex > at);
        Assert.True(Object.FindObjectsOfType<BallController>().Length > 15);
    }
}
