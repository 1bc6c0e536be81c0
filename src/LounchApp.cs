using System;
using UnityEngine;

public class LounchApp : MonoBehaviour
{
    /// <summary>
    /// Starts the companion app with its launch intent if the package manager finds one. If that
    /// lookup throws or finds none (the app is not installed), it opens the store page instead.
    /// </summary>
    public void Press() {
        
        bool app = false;
        string appname = "com.ValnoVik.BirthdayParty";
        
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject PackageManager =currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject launchIntent = null;
        try {
            launchIntent = PackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", appname);
        } catch (System.Exception) {
            app = true;
        }
            if (app == true || launchIntent == null)
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.ValnoVik.BirthdayParty&hl=ru");
            else
                currentActivity.Call("startActivity", launchIntent);

            // Every Java proxy is released after use. launchIntent is null when the lookup threw or found none.
            unityPlayer.Dispose();
            currentActivity.Dispose();
            PackageManager.Dispose();
            if (launchIntent != null)
                launchIntent.Dispose();
        }
}
