/*
 * Splash that starts hidden. Each time it is enabled it flies the two birds 100 units up and
 * outward, fades the text in, slides it 200 units left after 1.5 seconds, stops the background
 * music and plays its sounds.
 */
using UnityEngine;

public class LCALert : MonoBehaviour
{

    public static LCALert obj;
    public GameObject[] birds;
    public GameObject lvCText;

    void Awake()
    {
        obj = this;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Debug.Log("-------------");
        iTween.MoveBy(birds[0], iTween.Hash("x", 100, "y", 100, "time", 2, "easeType", iTween.EaseType.easeInQuart));
        iTween.MoveBy(birds[1], iTween.Hash("x", -100, "y", 100, "time", 2, "easeType", iTween.EaseType.easeInQuart));

        iTween.FadeFrom(lvCText, iTween.Hash("a", 0, "time", 1, "easeType", iTween.EaseType.easeInQuart));
        iTween.MoveBy(lvCText, iTween.Hash("x", -200, "time", 1, "delay", 1.5f, "easeType", iTween.EaseType.easeInQuart));

        IngameSounds.obj.PlayBirdSound(IngameSounds.lcFlySound);
        SoundManager.obj.StopBgM();
        IngameSounds.obj.PlayInGameSound(IngameSounds.lcAlert);
    }

}
