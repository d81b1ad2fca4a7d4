/*
 * Holds the manager references that the scene's controllers share.
 */
using UnityEngine;

public class GameMediator : MonoBehaviour {

    public GameMenuManager GameMenuManager;
    public PlayerManager PlayerManager;
    public CardManager CardManager;
    public CommentController CommentController;
}
