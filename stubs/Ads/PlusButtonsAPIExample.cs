// Stand-in for the ad layer's Google+ buttons component: there are no buttons, HideButtons only logs.
using UnityEngine;

public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee;

    void Awake()
    {
        mee = this;
    }

    public void HideButtons()
    {
        Debug.Log("Ads: HideButtons -> no buttons to hide");
    }
}
