/*
 * Level map controller. On start it locks every level past the saved unlocked level, scrolls the
 * map to that level's stored x position and places the marker icon there. It also opens the side
 * pages and reports whether any is open, which also toggles SliderControllerNew.isReady.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public static LevelSelection instance;
    public float[] levelStandVals;
    public GameObject levelsObject;
    public GameObject Icon;

    public LevelObject[] levels;

    void Awake()
    {
        instance = this;
        // Resets the time scale so the map runs at normal speed even if the previous scene left it
        // changed.
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start()
    {
        int unlockedLevel = PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 0);
        PlayerPrefManager.setIntVal(PlayerPrefManager.levelsUnlocked, unlockedLevel);
        levels = levelsObject.GetComponentsInChildren<LevelObject>();

        Debug.Log("Levels Unlocked=" + unlockedLevel);

        for (int i = 0; i < levels.Length; i++)
        {
            // Every level is opened first, so the next loop only has to lock the ones past
            // unlockedLevel.
            levels[i].isLock = false;
            levels[i].SetSatus();
        }

        // Levels up to and including unlockedLevel are open. For example, unlockedLevel 2 unlocks
        // levels 0–2.
        for (int i = unlockedLevel + 1; i < levels.Length; i++)
        {
            levels[i].isLock = true;
            levels[i].SetSatus();
        }

        // levelStandVals needs an entry for every possible unlockedLevel, or the array index throws.
        levelsObject.transform.position = new Vector3(levelStandVals[unlockedLevel],
            levelsObject.transform.position.y, levelsObject.transform.position.z);

        if (unlockedLevel < levels.Length)
        {
            // The marker sits on the highest unlocked level's lock child, 20 units along the
            // icon's forward axis. It is then parented to the map so it scrolls with it.
            Icon.transform.position = levels[unlockedLevel].lockObject.transform.position + Icon.transform.forward * 20;
        }

        Icon.transform.parent = levelsObject.transform;

    }

    public void OpenSettings()
    {
        SettingsPage.obj.gameObject.SetActive(true);
        SoundManager.obj.playButtonSound(1);
    }

    public void OpenStore()
    {
        StorePage.obj.gameObject.SetActive(true);
        SoundManager.obj.playButtonSound(1);
    }

    public bool isAnyOpen()
    {
        if (SettingsPage.obj.gameObject.activeSelf || StorePage.obj.gameObject.activeSelf
            || HelpPopup.obj.gameObject.activeSelf || CanonSelection.obj.gameObject.activeSelf)
        {
            // While a page is open the slider is turned off at once; with none open it is turned
            // back on only half a second later.
            SliderControllerNew.isReady = false;
            return true;
        }
        else
        {
            Invoke("MakeFalse", 0.5f);
            return false;
        }
    }

    void MakeFalse()
    {
        SliderControllerNew.isReady = true;
    }

    public void OpenCanonSelection()
    {
        CanonSelection.obj.gameObject.SetActive(true);
        SoundManager.obj.playButtonSound(1);
    }

    public void CheckBack ()
    {
        if (!isAnyOpen())
        {
            SettingsPage.obj.GoHome();
        }
   }
}
