// The prototype scenes, each named after the class that drives it.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterPrototypes()
    {
        // Each prototype scene is registered under the name of the class that drives it, for the
        // scene command to load.
        Host.RegisterScene("GameManager", ChainType1);
        Host.RegisterScene("GameManagerType2", ChainType2);
        Host.RegisterScene("CreatePath", CreatePathScene);
        Host.RegisterScene("Follow", FollowScene);
        Host.RegisterScene("Sequences", SequencesScene);
        Host.RegisterScene("DragTarget", DragTargetScene);
        Host.RegisterScene("Test1", Test1Scene);
        Host.RegisterScene("PutOnPathTest", PutOnPathScene);
    }

    /// <summary>Path points on the y = 0 plane, around the origin from angle 0 to 330 degrees.</summary>
    static Transform[] Ring(Transform parent, float radius)
    {
        // Twelve points 30 degrees apart. With radius 8, point 0 is at (8, 0, 0) and point 3 is at
        // about (0, 0, 8).
        var points = new Transform[12];
        for (int i = 0; i < 12; i++)
        {
            float a = i * Mathf.PI / 6;
            points[i] = Obj("point" + i, parent, radius * Mathf.Cos(a), 0, radius * Mathf.Sin(a)).transform;
        }
        return points;
    }

    /// <summary>A prefab: a mesh with a material, and a sphere collider of that radius unless 0.</summary>
    static GameObject Prefab(string name, float radius = 0, float x = 0)
    {
        GameObject go = Obj(name, null, x);
        Add<MeshRenderer>(go).sharedMaterial = Mat(name);
        // A radius of 0 leaves the prefab with no collider.
        if (radius > 0) Add<SphereCollider>(go).radius = radius;
        return go;
    }

    // Ten balls on a DOTween path around the cannon, seen from above.
    static void ChainType1()
    {
        // Seen from above at y = 20, orthographic size 10 frames a ring of radius 8.
        MainCamera(new Vector3(0, 20, 0), new Vector3(90, 0, 0), 10);
        GameManager gm = Add<GameManager>(Obj("GameManager"));
        gm.points = Ring(gm.transform, 8);
        GameObject ball = Prefab("BaseBall", 0.25f);
        gm.baseBall = Add<BaseElement>(ball);
        Host.MakeTemplate(ball);
        CanonControl canon = Add<CanonControl>(Obj("Canon"));
        canon.materials = Mats("red", "green", "blue", "yellow", "purple");
        canon.GManager = gm;
    }

    // A hundred slots on a path around the cannon, pooled balls stepping along them.
    static void ChainType2()
    {
        // Size 18 frames the larger ring of radius 16 built below.
        MainCamera(new Vector3(0, 20, 0), new Vector3(90, 0, 0), 18);
        GameObject ball = Prefab("Ball", 0.45f), dummy = Prefab("DummyBall");
        Add<BallControlType2>(ball);
        Add<Rigidbody>(dummy);
        PoolingSystem pool = Add<PoolingSystem>(Obj("PoolingSystem"));
        // SmallBlast is a bare object here, with no effect components.
        pool.prefabs = new[] { ball, dummy, Obj("SmallBlast") };
        foreach (GameObject p in pool.prefabs) Host.MakeTemplate(p);
        GameManagerType2 gm = Add<GameManagerType2>(Obj("GameManagerType2"));
        gm.wayPointsContainer = Obj("WayPoints");
        gm.ballsPointsContainer = Obj("BallPoints");
        Ring(gm.wayPointsContainer.transform, 16);
        // The ballPoint template sits at x = 16, the same spot as the ring's point 0.
        gm.point = Host.MakeTemplate(Obj("ballPoint", null, 16)).transform;
        gm.ballMats = Mats("red", "green", "blue", "yellow");
        CanonType2 canon = Add<CanonType2>(Obj("Canon"));
        canon.myManager = gm;
        canon.dummyBallRef = SpriteObj("dummyBall", canon.transform);
        // SpriteObj gives the dummy ball a SpriteRenderer, and that is the Renderer found here.
        canon.dummyballRenderer = canon.dummyBallRef.GetComponent<Renderer>();
        canon.dummyBallRendNext = SpriteObj("nextBall", canon.transform, 0, 0, -1).GetComponent<Renderer>();
    }

    // A path sampled into points, and an object that walks them.
    static void CreatePathScene()
    {
        CreatePath cp = Add<CreatePath>(Obj("CreatePath"));
        cp.wayPointsContainer = Obj("WayPoints");
        cp.ballsPointsContainer = Obj("BallPoints");
        // Flat x, y pairs, giving four points: (-6, 0), (-2, 3), (2, -3) and (6, 0); i / 2 numbers
        // them from 0 to 3.
        float[] xy = { -6, 0, -2, 3, 2, -3, 6, 0 };
        for (int i = 0; i < xy.Length; i += 2) Obj("point" + i / 2, cp.wayPointsContainer.transform, xy[i], xy[i + 1]);
        // The template starts at x = -6, on the first waypoint.
        cp.point = Host.MakeTemplate(Obj("ballPoint", null, -6)).transform;
        Add<FollowMyPoints>(SpriteObj("Follower", null, -6, -4));
    }

    // The tween, path, drag and clone demos.
    static DragTarget Draggable(string name, float x, float y)
    {
        // Every drag scene gets its camera here, so each one calls this only once.
        MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5);
        return Add<DragTarget>(ClickButton(name, null, x, y));
    }

    static void FollowScene()
    {
        DragTarget target = Draggable("Target", 3, 2);
        Add<Follow>(SpriteObj("Follower", null, -3, -2)).target = target.transform;
    }

    static void DragTargetScene() => Draggable("Target", 0, 0);

    static void SequencesScene()
    {
        // The cube prefab starts at x = -3 and has no collider.
        Add<Sequences>(Obj("Sequences")).cube = Prefab("Cube", 0, -3).transform;
    }

    static void Test1Scene()
    {
        Add<Test1>(SpriteObj("Tile0"));
        Add<Test1>(SpriteObj("Tile1", null, 3));
    }

    static void PutOnPathScene()
    {
        iTweenPath path = Add<iTweenPath>(Obj("MyPath"));
        path.pathName = "MyPath";
        // Three nodes in the x-y plane, facing the default camera.
        path.nodes = new List<Vector3> { new Vector3(-4, -2, 0), new Vector3(0, 2, 0), new Vector3(4, -1, 0) };
        Add<PutOnPathTest>(SpriteObj("PutOnPathTest"));
    }
}
