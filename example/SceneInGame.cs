// The scene "InGame": a level of the bird chain. The camera looks straight down on the y = 0 plane,
// where the path, the chain, the cannon and the power places lie; screen up is +z.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Targets are copied into a five-slot array and any unset slots stay 0. Level(0.15f, 25, 3, 0,
    /// 0, 3, 3) gives targetBalls {3, 3, 0, 0, 0}, with no score or time target. The start delay
    /// and original speed are the same for every level.
    /// </summary>
    static LevelsManager.LevelData Level(float startSpeed, int balls, int colors, int score, int time, params int[] targets)
    {
        var t = new int[5];
        targets.CopyTo(t, 0);
        return new LevelsManager.LevelData { startDelay = 5.5f, startSpeed = startSpeed, orignialSpeed = 0.03f, targetScore = score,
            totalBallsOfSet = balls, totalColors = colors, targetTime = time, targetBalls = t };
    }

    /// <summary>The path: rows joined at the ends, one point every 0.6 units, each turned along the path.</summary>
    static void PathPoints(Transform level)
    {
        // A serpentine on the y = 0 plane: x from 1 to 31 along z = 0, down to z = -5, back to x =
        // 4, down to z = -10, then out to x = 27.
        Vector3[] corners = { new Vector3(1, 0, 0), new Vector3(31, 0, 0), new Vector3(31, 0, -5), new Vector3(4, 0, -5), new Vector3(4, 0, -10), new Vector3(27, 0, -10) };
        var points = new List<Vector3>();
        // Each segment is sampled from its start every 0.6 units, stopping before its end, so a
        // shared corner appears only once, as the next segment's start. The first 30-unit row
        // gives about 50 points.
        for (int c = 0; c + 1 < corners.Length; c++)
            for (float d = 0; d < Vector3.Distance(corners[c], corners[c + 1]); d += 0.6f)
                points.Add(Vector3.MoveTowards(corners[c], corners[c + 1], d));
        // The last corner is never reached by any segment loop, so it is added here once.
        points.Add(corners[corners.Length - 1]);
        for (int i = 0; i < points.Count; i++)
        {
            GameObject p = Obj("point" + i, level, points[i].x, points[i].y, points[i].z);
            // Each point faces from its previous neighbour toward its next one. The ends are
            // clamped: point 0 faces point 1, and the last point faces from the second-last. A
            // corner point blends both directions.
            p.transform.rotation = Quaternion.LookRotation(points[System.Math.Min(i + 1, points.Count - 1)] - points[System.Math.Max(i - 1, 0)]);
        }
    }

    /// <summary>
    /// A pooled effect: a particle system with a material named after it, and a DestryPoolObj whose
    /// timeDelay is the lifetime in seconds.
    /// </summary>
    static GameObject Effect(string name, float life)
    {
        GameObject go = Obj(name);
        Add<ParticleSystem>(go);
        Add<ParticleSystemRenderer>(go).sharedMaterial = Mat(name);
        Add<DestryPoolObj>(go).timeDelay = life;
        return go;
    }

    static void InGame()
    {
        // Looking straight down from y = 20, orthographic size 10 shows 20 units of z centred on z
        // = -5, so the path rows from 0 to -10 and the cannon at -13 are all in view.
        MainCamera(new Vector3(15, 20, -5), new Vector3(90, 0, 0), 10);

        // Only the first six entries are plain colours; the bird animations below take indices 0
        // to 5.
        string[] looks = { "red", "blue", "green", "yellow", "purple", "orange", "colorBomb", "blast", "freeze", "reverse", "colorChanger" };
        Material[] mats = Mats(looks);

        // The bird: a body, frost overlays, a collider to click, and front and back parts a shot can touch.
        GameObject ball = Obj("Ball");
        BallController bc = Add<BallController>(ball);
        bc.myRenderer = Add<SpriteRenderer>(Obj("body", ball.transform));
        bc.freezeRender = Add<SpriteRenderer>(Obj("frost", ball.transform));
        bc.freezeRender2 = Add<SpriteRenderer>(Obj("frost2", bc.freezeRender.transform));
        bc.freezeRender.sharedMaterial = bc.freezeRender2.sharedMaterial = Mat("frost");
        // The frost overlays start hidden.
        bc.freezeRender.gameObject.SetActive(false);
        Add<SphereCollider>(ball).radius = 0.6f;
        foreach (string part in new[] { "Front", "Back" })
        {
            // Trigger boxes 1.2 by 1 by 0.6 sit 0.3 units ahead of and behind the bird's centre
            // along local z.
            BoxCollider box = Add<BoxCollider>(Obj(part, ball.transform, 0, 0, part == "Front" ? 0.3f : -0.3f));
            box.size = new Vector3(1.2f, 1, 0.6f);
            box.isTrigger = true;
        }
        Host.MakeTemplate(ball);

        LevelsManager lm = Add<LevelsManager>(Obj("LevelsManager"));
        lm.levelsDat = new[]
        {
            Level(0.15f, 25, 3, 0, 0, 3, 3),
            Level(0.15f, 30, 3, 0, 0, 6, 0, 6),
            Level(0.15f, 30, 4, 400, 0),
            Level(0.15f, 30, 4, 200, 60),
            Level(0.16f, 35, 4, 0, 0, 5, 5, 5),
            Level(0.16f, 35, 5, 600, 0),
            Level(0.17f, 40, 5, 0, 45),
            Level(0.17f, 40, 4, 300, 0, 4, 4, 4, 4),
            Level(0.18f, 45, 5, 0, 0, 0, 0, 0, 0, 8),
        };
        GameObject pathShow = SpriteObj("pathShow");
        // The cannon position is at z = -13, below the path's last row at z = -10.
        GameObject canonPosition = Obj("canonPosition", null, 15, 0, -13);
        // One level object per data entry. Each has its own copy of the path points, all of them
        // share the same bird, materials, path marker and cannon position, and every one starts
        // inactive.
        lm.levels = new GameObject[lm.levelsDat.Length];
        for (int i = 0; i < lm.levels.Length; i++)
        {
            GameObject level = Obj("Level" + i);
            PathPoints(level.transform);
            GameController3 gc = Add<GameController3>(level);
            gc.Ball = ball;
            gc.ballMats = mats;
            gc.pathShowObj = pathShow;
            gc.canonPosition = canonPosition;
            level.SetActive(false);
            lm.levels[i] = level;
        }

        // The pool and the prefabs the scripts ask it for by name.
        PoolingSystem pool = Add<PoolingSystem>(Obj("PoolingSystem"));
        GameObject shot = Obj("DummyBall");
        Add<MeshRenderer>(shot).sharedMaterial = mats[0];
        SphereCollider shotCollider = Add<SphereCollider>(shot);
        shotCollider.radius = 0.4f;
        // The shot is a trigger sphere with a Rigidbody, and it uses the first colour's material.
        shotCollider.isTrigger = true;
        Add<Rigidbody>(shot);
        Add<DummyBall>(shot);

        GameObject small = Effect("SmallBlast", 1.3f);
        Add<CFX_ShurikenThreadFix>(small);
        BlastEffect blast = Add<BlastEffect>(small);
        blast.myRend = small.GetComponent<ParticleSystemRenderer>();
        blast.mats = mats;
        GameObject score = Obj("score", small.transform);
        // The pooled blast carries a "+20" score text as a child.
        Add<TextMesh>(score).text = "+20";
        Add<MeshRenderer>(score).sharedMaterial = Mat("score");
        Add<BlastScore>(score);

        GameObject combo = Obj("Combo");
        Add<MeshRenderer>(Obj("comboText", combo.transform)).sharedMaterial = Mat("combo");
        Add<ComboEffect>(combo);
        Add<DestryPoolObj>(combo).timeDelay = 2;

        GameObject power = Obj("PowerUp");
        PowerUp pu = Add<PowerUp>(power);
        pu.thisRend = Add<MeshRenderer>(power);
        Add<SphereCollider>(power).radius = 0.8f;

        GameObject fly = Obj("FlyBird");
        BirdFlyAnim anim = Add<BirdFlyAnim>(fly);
        anim.birdAnims = new GameObject[6];
        // The bird animation children are named after the first six looks: bird_red up to
        // bird_orange.
        for (int i = 0; i < anim.birdAnims.Length; i++) anim.birdAnims[i] = SpriteObj("bird_" + looks[i], fly.transform);
        Add<DestryPoolObj>(fly).timeDelay = 1.5f;

        // Pooled prefabs, in order: shot, small blast, blast, combo, freeze, stars, power-up,
        // flying bird.
        pool.prefabs = new[] { shot, small, Effect("Blast", 1.5f), combo, Effect("FreezeEffect", 2), Effect("StarsEffect", 1), power, fly };
        foreach (GameObject p in pool.prefabs) Host.MakeTemplate(p);

        // The cannon: its three skins, the graphic, the queue of three balls and the loaded-power glow.
        GameObject canonObj = Obj("Canon");
        CanonType3 canon = Add<CanonType3>(canonObj);
        canon.canons = new GameObject[3];
        for (int i = 0; i < 3; i++) canon.canons[i] = SpriteObj("canon" + i, canonObj.transform);
        canon.canonGraphic = Obj("canonGraphic", canonObj.transform).transform;
        canon.aimPoint = Obj("aimPoint", canonObj.transform).transform;
        // The queue's balls are turned so that their down axis points where the cannon aims.
        canon.dummyballRenderer = Add<SpriteRenderer>(Obj("ballNow", canonObj.transform, -1, 0, 0));
        canon.dummyBallRendNext = Add<SpriteRenderer>(Obj("ballNext", canonObj.transform, 0.5f, 0, 0));
        canon.dummyBallRendUpNext = Add<SpriteRenderer>(Obj("ballUpNext", canonObj.transform, 1.5f, 0, 0));
        // Only the current ball is rotated; the next two keep their default orientation.
        canon.dummyballRenderer.transform.localEulerAngles = new Vector3(0, 0, -90);
        canon.ballEffect = SpriteObj("ballEffect", canonObj.transform);
        foreach (float x in new[] { 7f, 23f })
        {
            // Clickable bases at x = 7 and x = 23 on the cannon's row z = -13. The x < 15 test
            // names them "canon base left" and "canon base right", and the spaces in these names
            // are kept by the click command.
            Add<ClicksController>(ClickButton("canon base " + (x < 15 ? "left" : "right"), null, x, 0, -13));
        }

        // The game's managers.
        Add<EffectsController>(Obj("EffectsController"));
        Add<WinConditions>(Obj("WinConditions"));
        PowerUpsManager pm = Add<PowerUpsManager>(Obj("PowerUpsManager"));
        // The power places lie between path rows: (8, 0, -2.5) is between z = 0 and z = -5, and
        // (22, 0, -7.5) is between z = -5 and z = -10.
        pm.powerPoses = new[] { Obj("powerPlace0", pm.transform, 8, 0, -2.5f).transform, Obj("powerPlace1", pm.transform, 22, 0, -7.5f).transform };
        Add<IngameSounds>(Obj("IngameSounds"));
        Sounds();

        // The UI root sits 5 units above the path plane.
        GameObject ui = Obj("UI", null, 0, 5, 0);
        UIControls controls = Add<UIControls>(ui);
        controls.helpPatch = SpriteObj("helpPatch", ui.transform);
        controls.helpPatch.SetActive(false);
        string[] boosters = { "boosterColor", "boosterBlast", "boosterFreeze", "boosterReverse" };
        for (int i = 0; i < boosters.Length; i++)
        {
            // The boosters sit 2 units apart at local x = -6, -4, -2 and 0, on z = -9.
            GameObject b = SpriteObj(boosters[i], ui.transform, -6 + i * 2, 0, -9);
            Add<Button>(b);
            PowerUpPanel panel = Add<PowerUpPanel>(b);
            // The power type is picked by index, so the order must match the boosters array:
            // colour, blast, freeze, reverse.
            panel.powertype = new[] { PowerUpPanel.ballType.color, PowerUpPanel.ballType.blast, PowerUpPanel.ballType.freez, PowerUpPanel.ballType.backPower }[i];
        }

        // The target page shown at the start.
        GameObject target = Obj("LevelTargetPage", ui.transform);
        LevelTargetPage page = Add<LevelTargetPage>(target);
        page.textTarget = Label("targetText", target.transform);
        page.initPos = Obj("initPos", target.transform);
        page.targBallRef = Obj("targetBall", target.transform);
        Label("count", page.targBallRef.transform);
        Add<Image>(Obj("icon", page.targBallRef.transform));
        // The target ball is a hidden reference object with a count label and an icon.
        page.targBallRef.SetActive(false);
        page.timerObj = Obj("timer", target.transform);
        Label("time", page.timerObj.transform);
        page.scoreObj = Obj("targetScore", target.transform);
        Label("score", page.scoreObj.transform);
        controls.targetPage = target;

        IngameHelp help = Add<IngameHelp>(Obj("IngameHelp", ui.transform));
        help.bg = SpriteObj("helpBg", help.transform);
        help.helps = new[] { SpriteObj("firstShotHint", help.transform), SpriteObj("okHint", help.transform) };
        help.helpSlides = new GameObject[5];
        for (int i = 0; i < 5; i++) help.helpSlides[i] = SpriteObj("helpSlide" + i, help.transform);

        // The popups.
        Add<GraphicIgnoreRaycast>(Dim(ui.transform));
        BackNav();
        Page<PausePop>("PausePop", ui.transform, "pauseResume", "pauseRetry", "pauseHome");
        // The continue alert is given an empty star array rather than null.
        Page<LFAlert>("LFAlert", ui.transform, "continue", "closeAlert").stars = new GameObject[0];
        Page<LevelFail>("LevelFailNew", ui.transform, "failRetry", "failNext", "moreGames");
        LevelComplete win = Page<LevelComplete>("LevelComNew", ui.transform, "winRetry", "winNext");
        win.stars = new GameObject[3];
        win.starEffcts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            win.stars[i] = SpriteObj("star" + i, win.transform);
            win.starEffcts[i] = SpriteObj("starEffect" + i, win.transform);
            win.starEffcts[i].SetActive(false);
        }
        win.scoreTxt = Label("winScore", win.transform);
        win.coinsTxt = Label("winCoins", win.transform);
        win.coinObj = SpriteObj("coin", win.transform);
        win.coinObj.SetActive(false);
        GameObject coins = Obj("CoinsStatus", ui.transform);
        Label("coinsText", coins.transform);
        // The Text lookup includes inactive children, so it finds the coinsText label made just
        // above.
        Add<CoinsStatus>(coins).txt = coins.GetComponentInChildren<Text>(true);
        win.coinsStatus = coins;
        StorePage store = Page<StorePage>("StorePage", ui.transform, "buy0", "buy1", "buy2", "closeStore");
        store.texts = new Text[3];
        // Price labels go on the first three buttons only; closeStore gets none.
        for (int i = 0; i < 3; i++) store.texts[i] = Label("price" + i, store.btns[i].transform);

        GameObject banner = Obj("LCALert", ui.transform);
        LCALert lca = Add<LCALert>(banner);
        lca.birds = new[] { SpriteObj("bannerBird0", banner.transform), SpriteObj("bannerBird1", banner.transform) };
        lca.lvCText = SpriteObj("levelCompleteText", banner.transform);

        GameObject alert = Obj("Ingamealert", ui.transform);
        Ingamealert toast = Add<Ingamealert>(alert);
        toast.Alerttext = Add<TextMesh>(Obj("alertText", alert.transform));
        toast.Title = Add<TextMesh>(Obj("alertTitle", alert.transform));

        GameObject exit = Obj("IngameExit_BM", ui.transform);
        GameObject exitPage = SpriteObj("exitPage", exit.transform);
        // The exit object holds a reference to the script on its hidden page.
        Add<IngameExit_BM>(exit).exitPgeScriptRef = Add<ExitPageImage>(exitPage);
        exitPage.SetActive(false);
    }
}
