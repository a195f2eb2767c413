/*
 * Keeps its GameObject across scene loads from the moment it wakes.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

    }

}
