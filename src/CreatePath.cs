/*
 * Builds a path from the positions of wayPointsContainer's children in child order, then samples
 * it at fixed steps. Each sample becomes a point object under ballsPointsContainer, and its
 * position is stored in the static createdPointsPoses list. The waypoints must exist before the
 * sampling runs, which is why Start calls CreateWayPoints first.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CreatePath : MonoBehaviour
{
    public PoolingSystem poolSystem;

    public Transform point;

    Vector3[] waypoints;

    Transform[] points;

   public PathType pathType = PathType.CatmullRom;

    int totalPoints = 100;

    public List<GameObject> ballPoints = new List<GameObject>();

    float duration = 1f;
    public GameObject wayPointsContainer, ballsPointsContainer;

    Tween thisTween;

    public static CreatePath Instance;

    public static List<Vector3> createdPointsPoses = new List<Vector3>();
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        poolSystem = PoolingSystem.Instance;

        CreateWayPoints();

        CreateBallPoints();
    }

    void CreateBallPoints()
    {
        float time = 0;
        createdPointsPoses.Clear();

        // time advances by duration / totalPoints, here 0.01, so about 100 points are made,
        // starting at 0.01 rather than 0. Each point runs its own path tween, and DOGoto jumps it
        // to its sample time before its position is recorded.
        for (int i = 0; (time < duration); i += 1)
        {
            Transform newPoint = Instantiate(point);
            thisTween = newPoint.DOLocalPath(waypoints, duration, pathType, PathMode.Full3D, 10).SetOptions(false,AxisConstraint.None,AxisConstraint.None).SetEase(Ease.Linear).SetLoops(0).SetLookAt(0.001f, null, null);
            time += duration / totalPoints;
            newPoint.DOGoto(time);
            createdPointsPoses.Add(newPoint.position);
            ballPoints.Add(newPoint.gameObject);
            newPoint.parent = ballsPointsContainer.transform;
            newPoint.name = "ballPoint" + i;
        }
    }

    void CreateWayPoints()
    {
        points = new Transform[wayPointsContainer.transform.childCount];
         for (int i = 0; i < wayPointsContainer.transform.childCount; i++)
         {
            points[i] = wayPointsContainer.transform.GetChild(i);
        }

        waypoints = new Vector3[points.Length];
         for (int i = 0; i < points.Length; i++)
         {
             waypoints[i] = points[i].position;
        }

    }

   
}
