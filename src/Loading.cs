/*
 * Loading screen. The Instace getter builds it on first use from the Canvas_Loading resource and
 * keeps it across scenes. LoadLevel shows the canvas and starts an asynchronous scene load, and
 * the canvas is hidden again when the new scene has loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public static Loading _instance;
    private static GameObject loadingCanvas;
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

                loadingCanvas = (GameObject)Instantiate(Resources.Load("Canvas_Loading"));

                loadingCanvas.transform.parent = _instance.transform;
                _instance.gameObject.AddComponent<DontDestroy>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// loadingCanvas is set only when the getter creates the instance. A Loading placed in the
    /// scene leaves it null.
    /// </summary>
    public void LoadLevel(string sceneName, bool needHelp = true)
    {
        loadingCanvas.SetActive(true);
        // The canvas prefab must carry a LoadingHelps component.
        loadingCanvas.GetComponent<LoadingHelps>().Show(needHelp);
        Application.LoadLevelAsync(sceneName);
    }

    void OnLevelWasLoaded()
    {
        Debug.Log("adada");
        // When the getter created this object it survives loads, so this runs after every scene
        // change.
        loadingCanvas.SetActive(false);
    }
}
