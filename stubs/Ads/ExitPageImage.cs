// Stand-in for the ad layer's exit-page image: Hide() hides its object.
using UnityEngine;

public class ExitPageImage : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
        Debug.Log("Ads: ExitPageImage Hide -> hidden");
    }
}
