using UnityEngine;

/// <summary>
/// The review panel that GameController opens instead of leaving, on the configured exit or replay.
/// </summary>
public class CommentController : MonoBehaviour {

    public GameObject _commentPanel;

    public void ShowHidePanel(bool isActive)
    {
        _commentPanel.SetActive(isActive);
    }
}
