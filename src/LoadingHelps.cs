/*
 * Hides every help panel in helps whenever the loading screen is shown.
 */
using UnityEngine;

public class LoadingHelps : MonoBehaviour
{

    public GameObject[] helps;

    public void Show (bool need)
    {
        foreach (var item in helps)
        {
            item.SetActive(false);
        }
    }
}
