using UnityEngine;

/// <summary>
/// The game's one Google Analytics tracker: Init starts it at launch, and every screen sends its
/// events through LogStringEvent.
/// </summary>
public static class GoogleAnalyticsManager
{
    private static GoogleAnalyticsV4 _tracker = null;

    /// <summary>
    /// Creates the tracker and starts its session; a second call starts a new session.
    /// </summary>
    public static void Init()
    {
        _tracker = new GoogleAnalyticsV4();
        _tracker.StartSession();
    }

    /// <summary>
    /// Sends one event; before Init there is no tracker, so the event is dropped with a warning.
    /// </summary>
    public static void LogStringEvent(string category, string action, string label)
    {
        if (_tracker == null)
        {
            Debug.LogWarning("-> Google Analytics is not initialized, event dropped: " + label);
            return;
        }
        _tracker.LogEvent(category, action, label, 0);
    }
}
