using UnityEngine;

/// <summary>
/// The device's back key and share sheet.
/// </summary>
public static class AndroidKeyboardListener
{
    public static void OnExitAppClick()
    {
        Application.Quit();
    }

    public static void ShareContent(string url)
    {
        Application.OpenURL(url);
    }
}
