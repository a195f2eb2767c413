/*
 * Returns its object to the pool timeDelay seconds after each enable.
 */
using UnityEngine;

public class DestryPoolObj : MonoBehaviour
{
    public float timeDelay = 1;

    void OnEnable()
    {
        Invoke("DestroyMe", timeDelay);
    }

    void DestroyMe()
    {
        gameObject.DestroyAPS();
    }
}
