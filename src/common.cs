/*
 * Keeps player settings in PlayerPrefs and forwards rating and event requests to the native side
 * of the app. On Android it calls methods on the current activity through AndroidJavaClass, on iOS
 * it calls the native IOSEvent function, and on any other platform these methods do nothing.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public static class Common  {

    public static bool IsSoundOn
    {
        // Sound is on only when the stored value is 1, which is also the default when nothing is
        // saved.
        get{ return PlayerPrefs.GetInt ("SoundOn", 1) == 1; }
        set{ PlayerPrefs.SetInt ("SoundOn", value ? 1 : 0); }
    }

    public static int BestScore {
        get {
            return PlayerPrefs.GetInt ("BestScore", 0);
        }
        set {
            PlayerPrefs.SetInt ("BestScore", value);
        }
    }
    public static SEX Sex {
        get {
            // The stored int is cast straight to SEX, with 0 used when nothing is saved.
            return (SEX)PlayerPrefs.GetInt("PlayerChoose", 0);
        }
        set {
            PlayerPrefs.SetInt("PlayerChoose", (int)value);
        }
    }

    public static void OpenRate () {
        if (Application.platform == RuntimePlatform.Android) {
            // The using blocks dispose each Java reference as soon as its call returns.
            using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity"))
                {
                    using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                    {
                        // Get the package name;
                        var packageName = context.Call<string>("getPackageName");
                        // Setup the proper URL
                        var url = "market://details?id=" + packageName;
                        // Open the URL
                        Application.OpenURL(url); 
                    }
                }
            }
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            // On iOS, rating goes through Event, which here reaches IOSEvent with the name rate.
            Common.Event ("rate");
        }
    }
    public static void AskRate () {
        if (Application.platform == RuntimePlatform.Android) {
            using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity"))
                {
                   currentActivity.Call("AskRate");
                }
            }
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            IOSEvent ("AskRate");
        }
    }

    /// <summary>
    /// __Internal binds to a function linked into the iOS app binary.
    /// </summary>
    [DllImport("__Internal")]
	private static extern void IOSEvent(string name);

    public static void Event(string name) {
        // The two platform checks run independently, but at most one of them can match.
        if (Application.platform == RuntimePlatform.Android) {
            using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity"))
                {
                    currentActivity.Call("Event", name);
                }
            }
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            IOSEvent (name);
        }
    }
}
