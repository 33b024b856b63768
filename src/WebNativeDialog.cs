/*
 * Static dialog helpers that return fixed results. The string dialog hands back defaultValue, and
 * every query reports no active or canceled overlay.
 */
using UnityEngine;

public class WebNativeDialog
{
    public static string OpenNativeStringDialog(string title, string defaultValue)
    {
        return defaultValue;
    }

    public static void SetUpOverlayDialog(string title, string defaultValue, string okBtnText, string cancelBtnText)
    {
    }

    public static bool IsOverlayDialogActive()
    {
        return false;
    }

    public static bool IsOverlayDialogCanceled()
    {
        return false;
    }

    public static string GetOverlayDialogValue()
    {
        return "";
    }
}
