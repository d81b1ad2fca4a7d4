using UnityEngine;
using UnityEngine.UI;
using UnityMyMultiLanguage;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The seats: joining, the turn order, each seat's prompt and its one-tap callback, and the scores.
/// </summary>
public class PlayerManager : MonoBehaviour {

    /// <summary>
    /// Values are used as Animator parameter names.
    /// </summary>
    public enum animationPlayer
    {
        IsEnlarge
    }

    public GameMediator _mediator;
    public Button[] _playerButtons;
    public Text[] _textPlayerStates;
    public Text[] _textPlayerScores;
    public Animator[] _playerAnimators;

    public Action CallbackAddPlayerScoreFinished;
    public Action CallbackSetPlayerRememberOK;
    public Action CallbackGameover;

    private bool[] _isJoined;
    private int[] _scores;
    private Action<int>[] _callbacks;
    private List<int> _playerOrder = new List<int>();
    private int _currentOrder = -1;

    public void InitPlayer()
    {
        int seatCount = _playerButtons.Length;
        _isJoined = new bool[seatCount];
        _scores = new int[seatCount];
        _callbacks = new Action<int>[seatCount];
        _playerOrder.Clear();
        _currentOrder = -1;

        for (int i = 0; i < seatCount; i++)
        {
            SetPlayerStateByIndex(i, MLManager._Instance.Texts.TAP_TO_JOIN, true, JoinPlayer);
        }
    }

    /// <summary>
    /// The seat buttons' handler: takes the seat's callback, clears it, then runs it once.
    /// </summary>
    public void OnPlayerButtonClick(int index)
    {
        if (!IsSeat(index) || !_playerButtons[index].interactable || (_callbacks[index] == null))
        {
            return;
        }

        Action<int> callback = _callbacks[index];
        _callbacks[index] = null;
        callback(index);
    }

    private void JoinPlayer(int index)
    {
        _isJoined[index] = true;
        // Re-armed so a joined seat tapped again simply stays joined.
        SetPlayerStateByIndex(index, MLManager._Instance.Texts.ALREADY_JOIN, true, JoinPlayer);

        int joinedCount = 0;
        for (int i = 0; i < _isJoined.Length; i++)
        {
            if (_isJoined[i])
            {
                joinedCount++;
            }
        }
        _mediator.GameMenuManager.CheckButtonGameStartState(joinedCount);
    }

    /// <summary>
    /// The joined seats in seat order, rotated to begin at a random one.
    /// </summary>
    public void SetSortAndRandomPlayerIndex()
    {
        List<int> joined = new List<int>();
        for (int i = 0; i < _isJoined.Length; i++)
        {
            if (_isJoined[i])
            {
                joined.Add(i);
            }
        }

        _playerOrder.Clear();
        int start = (joined.Count > 0) ? UnityEngine.Random.Range(0, joined.Count) : 0;
        for (int i = 0; i < joined.Count; i++)
        {
            _playerOrder.Add(joined[(start + i) % joined.Count]);
        }

        // SetNextPlayer runs before the first draw, so the first turn lands on _playerOrder[0].
        _currentOrder = -1;
    }

    public void SetPlayersJoinedAndGameStart()
    {
        for (int i = 0; i < _playerButtons.Length; i++)
        {
            SetPlayerStateByIndex(i, string.Empty, false, null);
            _playerButtons[i].gameObject.SetActive(_isJoined[i]);
            _scores[i] = 0;
            _textPlayerScores[i].text = "0";
        }

        _mediator.GameMenuManager.SetGameStart();
    }

    public void SetNextPlayer()
    {
        if (_playerOrder.Count > 0)
        {
            _currentOrder = (_currentOrder + 1) % _playerOrder.Count;
        }
    }

    /// <summary>
    /// The seat whose turn it is, or -1 before the first turn or with no seat joined.
    /// </summary>
    public int GetCurrentPlayerIndex()
    {
        return (_currentOrder >= 0 && _currentOrder < _playerOrder.Count) ? _playerOrder[_currentOrder] : -1;
    }

    /// <summary>
    /// Shows the message on the seat; its next tap (when isActive) runs callback with its index.
    /// </summary>
    public void SetPlayerStateByIndex(int index, string message, bool isActive, Action<int> callback)
    {
        if (!IsSeat(index))
        {
            return;
        }

        _textPlayerStates[index].text = message;
        _playerButtons[index].interactable = isActive;
        _callbacks[index] = callback;
    }

    public void SetTotalActivePlayersState(string message, bool isActive, Action<int> callback)
    {
        for (int i = 0; i < _isJoined.Length; i++)
        {
            if (_isJoined[i])
            {
                SetPlayerStateByIndex(i, message, isActive, callback);
            }
        }
    }

    public void SetPlayerEnlargeAnimationByIndex(int index, bool isActive)
    {
        for (int i = 0; i < _playerAnimators.Length; i++)
        {
            _playerAnimators[i].SetBool(animationPlayer.IsEnlarge.ToString(), (i == index) && isActive);
        }
    }

    /// <summary>
    /// The current player has named the new creature.
    /// </summary>
    public void SetPlayerRememberOK(int index)
    {
        SetPlayerStateByIndex(index, MLManager._Instance.Texts.ALREADY_REMEMBERED_CARD_NAME, false, null);
        CallbackSetPlayerRememberOK?.Invoke();
    }

    /// <summary>
    /// The first seat to call the creature's name takes the whole face-up pile.
    /// </summary>
    public void AddPlayerScore(int index)
    {
        _scores[index] += _mediator.CardManager.GetCardStockCount();
        _textPlayerScores[index].text = _scores[index].ToString();
        _mediator.CardManager.ClearCardStock();
        SetTotalActivePlayersState(string.Empty, false, null);
        CallbackAddPlayerScoreFinished?.Invoke();
    }

    /// <summary>
    /// Counts each joined seat's score Text up from 0, one card per step, then ends the game.
    /// </summary>
    public IEnumerator CountCard(int cardCount)
    {
        for (int step = 0; step <= cardCount; step++)
        {
            bool isCounting = false;
            for (int i = 0; i < _isJoined.Length; i++)
            {
                if (_isJoined[i] && (_scores[i] >= step))
                {
                    _textPlayerScores[i].text = step.ToString();
                    isCounting = true;
                }
            }

            if (!isCounting)
            {
                break;
            }
            yield return new WaitForSeconds(0.05f);
        }

        CallbackGameover?.Invoke();
    }

    private bool IsSeat(int index)
    {
        return (_callbacks != null) && (index >= 0) && (index < _callbacks.Length);
    }
}
