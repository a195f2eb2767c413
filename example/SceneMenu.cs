// The scene "menu": the intro, its buttons, the more-games popup, sounds, the services kept across scenes and back navigation.
using UnityEngine;

public static partial class Scenes
{
    static void Menu()
    {
        MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5);

        GameObject menu = Obj("MenuControl");
        for (int i = 0; i < 8; i++) Obj("pathPoint" + i, menu.transform, -6 + i * 1.7f, -3 + 2.5f * Mathf.Sin(i * 0.9f));
        MenuControl mc = Add<MenuControl>(menu);
        mc.pathShowObj = SpriteObj("pathShow");
        mc.birdObj = SpriteObj("shootedBird", null, 3, 3);
        mc.pathBirdObjs = new GameObject[10];
        for (int i = 1; i < 10; i++)
        {
            mc.pathBirdObjs[i] = SpriteObj("pathBird" + i);
            Host.MakeTemplate(mc.pathBirdObjs[i]);
        }
        mc.title = SpriteObj("title", null, 0, 3);
        mc.btn1 = ClickButton("play", null, 0, 0);
        mc.btn2 = ClickButton("achievment", null, -3, -2.5f);
        mc.btn3 = ClickButton("leaderboard", null, 3, -2.5f);
        mc.btn4 = ClickButton("moregames", null, 0, -3.5f);
        foreach (GameObject b in new[] { mc.btn1, mc.btn2, mc.btn3, mc.btn4 })
        {
            Add<ClicksController>(b);
            Add<mouseDownEffect>(b);
        }

        Page<MoregamePop>("MoregamePop", null, "moregamesClose");
        Dim();
        Sounds();

        // The services stay across scenes; coming back to the menu keeps the ones made at launch.
        if (!GameObject.Find("AdsManager"))
        {
            Add<DontDestroy>(Obj("AdsManager")).gameObject.AddComponent<AdsManager>();
            Add<DontDestroy>(Obj("gameConfigs")).gameObject.AddComponent<gameConfigs>();
            Add<DontDestroy>(Obj("InAppPurchaseManager")).gameObject.AddComponent<InAppPurchaseManager>();
        }

        BackNav();
    }

}
