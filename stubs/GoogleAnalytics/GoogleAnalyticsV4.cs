// Stand-in for the Google Analytics plug-in for Unity: GoogleAnalyticsV4, the tracker that starts a
// session and takes events; nothing is sent, each one is printed.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public void StartSession()
    {
        Debug.Log("-> GA session started");
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string message = string.Format("-> GA event: {0} / {1} / {2}", eventCategory, eventAction, eventLabel);
        if (value != 0)
            message += " (value " + value + ")";
        Debug.Log(message);
    }
}
