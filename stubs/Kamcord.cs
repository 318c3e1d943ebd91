// Stand-in for the Kamcord gameplay recording SDK: keeps whether it records and how many frames it
// captured, and prints the views it opens. Nothing is recorded or uploaded.
using UnityEngine;

public static class Kamcord
{
    public static bool recording;
    public static int frames;
    public static string title, lastView;

    public static void SetNotificationsEnabled(bool enabled) { }
    public static void StartRecording() => recording = true;
    public static void StopRecording() => recording = false;
    public static void SetVideoTitle(string videoTitle) => title = videoTitle;

    public static void CaptureFrame()
    {
        if (recording)
            frames++;
    }

    public static void ShowWatchView() => Open("watch view");
    public static void ShowView() => Open("replay view");

    static void Open(string view)
    {
        lastView = view;
        Debug.Log("[kamcord] " + view);
    }
}
