/*
 * One level button on the selection map. It labels itself levelNumber + 1 and shows its lock child
 * when locked. On a click, unless it is locked or a page is open, it records the level and opens
 * the cannon picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObject : MonoBehaviour
{

    public int levelNumber;
    public bool isLock;

    public GameObject lockObject;

    void Awake()
    {
        lockObject = transform.FindChild("lock").gameObject;
        if (transform.FindChild("LNoTxt"))
        {
            transform.FindChild("LNoTxt").GetComponent<TextMesh>().text = (levelNumber + 1).ToString();
        }
    }

    public void SetSatus()
    {
        lockObject.SetActive(isLock);
    }

    void OnMouseUpAsButton()
    {
        if (LevelSelection.instance.isAnyOpen())
        {
            return;

        }
        if (isLock)
        {
            return;
        }

        Debug.Log("clicked On" + gameObject.name);
        LevelsManager.currentLevel = levelNumber;
        LevelSelection.instance.OpenCanonSelection();
    }
}
