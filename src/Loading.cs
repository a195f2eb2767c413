using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent loading overlay, created from Resources/Canvas_Loading on first use.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading _instance;
    private static GameObject newobj;
    public static Loading Instace
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Loading>();
            }

            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<Loading>();

                newobj = (GameObject)Instantiate(Resources.Load("Canvas_Loading"));

                newobj.transform.parent = _instance.transform;
                _instance.gameObject.AddComponent<DontDestroy>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// newobj is set only when the getter creates the instance. A Loading placed in the scene
    /// leaves it null.
    /// </summary>
    public void LoadLevel(string str, bool needHelp = true)
    {
        newobj.SetActive(true);
        newobj.GetComponent<LoadingHelps>().Show(needHelp);
        Application.LoadLevelAsync(str);
    }

    /// <summary>
    /// Hides the overlay once the new scene is ready.
    /// </summary>
    void OnLevelWasLoaded()
    {
        Debug.Log("adada");
        newobj.SetActive(false);
    }
}
