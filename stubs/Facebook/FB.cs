// Stand-in for the Facebook SDK's FB entry point: logs in a local player and shares nothing.
using System.Collections.Generic;
using UnityEngine;
using Facebook;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public static class FB
{
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = "";

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        Debug.Log("Facebook: Init -> ready");
        if (onInitComplete != null) onInitComplete();
    }

    // There is no real account: the player is logged in as a local user.
    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = true;
        UserId = "local-player";
        Debug.Log("Facebook: Login scope=" + scope + " -> logged in as " + UserId);
        if (callback != null) callback(new FBResult());
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
        string picture, string mediaSource, string actionName, string actionLink, string reference,
        Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        Debug.Log("Facebook: Feed link=" + link + " -> shared (nothing sent)");
        if (callback != null) callback(new FBResult());
    }

    public abstract class CompiledFacebookLoader : MonoBehaviour
    {
        protected abstract IFacebook fb { get; }
    }
}
