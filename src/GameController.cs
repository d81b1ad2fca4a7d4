/*
 * Runs one game as a chain of state methods. Start hooks CardManager and PlayerManager callbacks
 * to ToCheckState, ToNewTurnState and ToGameoverState, and StartGame builds the deck and enters
 * the first turn. Each turn draws and flips a card. ToCheckState then branches to scoring for a
 * card already shown, or to naming for a new one, and callbacks bring either path back to
 * ToNewTurnState. An empty deck leads to a timed result phase and then the game-over menu. Play
 * counts, ad pacing and the comment prompt persist in PlayerPrefs across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityMyGoogleAds;
using UnityMyMultiLanguage;
using UnityEngine.SceneManagement;

using System.Collections;

public class GameController : MonoBehaviour {

    public GameMediator _mediator;

    /// <summary>
    /// Counts turns since the last tap-ad check fired; CheckIsShowAd compares it with
    /// _showAdRepeatCount.
    /// </summary>
    private int _adCounter = 0;

    public int CardCount = 40;
    public int _minPlayerCount = 2;
    /// <summary>
    /// Start overwrites this with a random interval of 4, 5 or 6.
    /// </summary>
    private int _showAdRepeatCount = 5;
    public int _showCommentOnCount = 3;

    /// <summary>
    /// When true, cards are re-spaced in ToCheckState after the flip; when false, they are
    /// re-spaced a second time right after DrawCard.
    /// </summary>
    public bool CardLayerRefreshStyle = true;

    private void Start()
    {
        RandomizeAdRepeatCount();

        _mediator.GameMenuManager.SetMinPlayerCount(_minPlayerCount);
        _mediator.PlayerManager.InitPlayer();
        _mediator.GameMenuManager.ShowHideResultMenu(false);

        _mediator.CardManager.CallbackOnTurnCardEnd = ToCheckState;
        _mediator.PlayerManager.CallbackAddPlayerScoreFinished = ToNewTurnState;
        _mediator.PlayerManager.CallbackSetPlayerRememberOK = ToNewTurnState;
        _mediator.PlayerManager.CallbackGameover = ToGameoverState;

        AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.FOOTER_BANNER, false);
        AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.TOP_BANNER, true);

        // PlayCount is read here before StartGame increments it, so the interstitial needs at
        // least three previously started games.
        if (AdMobManager._Instance._canShowInterstitialAd && (PlayerPrefs.GetInt("PlayCount") > 2))
        {
            AdMobManager._Instance.ShowInterstitialAd();
        }

        if (!AdMobManager._Instance.CheckIsDisabledAds())
        {
            ShowRemoveADTip();
        }

        // Reset after the check; GoToIndex and ReplayGame set it again just before loading a
        // scene.
        AdMobManager._Instance._canShowInterstitialAd = false;
    }

    public void StartGame()
    {
        // PlayCount counts started games, so the first game logs the label "gamecount_1".
        int playCount = PlayerPrefs.GetInt("PlayCount") + 1;
        PlayerPrefs.SetInt("PlayCount", playCount);
        GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "game_start");

        _mediator.CardManager.CreateCardDeck(CardCount);
        _mediator.PlayerManager.SetSortAndRandomPlayerIndex();
        _mediator.PlayerManager.SetPlayersJoinedAndGameStart();
        _mediator.CardManager.RefreshTextCardRemain(true);
        ToNewTurnState();
    }

    private void ToNewTurnState()
    {
        // An empty deck ends the drawing phase instead of starting another turn.
        if (_mediator.CardManager.GetCardDeckCount() == 0)
        {
            ToResultReadyState();
            return;
        }

        CheckIsShowAd();

        _mediator.GameMenuManager.ShowHideImageNewCard(false);
        _mediator.PlayerManager.SetNextPlayer();
        _mediator.CardManager.RefreshTextCardStock();
        _mediator.CardManager.RefreshTextCardRemain(true);

        _mediator.CardManager.AdjustCardsDistance();
        _mediator.CardManager.DrawCard();
        if (!CardLayerRefreshStyle)
        {
            _mediator.CardManager.AdjustCardsDistance();
        }

        // Every active player's state is cleared first, then only the current player gets the
        // YOUR_TURN state, whose callback flips the card.
        _mediator.PlayerManager.SetTotalActivePlayersState(string.Empty, false, null);
        int playerIndex = _mediator.PlayerManager.GetCurrentPlayerIndex();
        string message = MLManager._Instance.Texts.YOUR_TURN;
        _mediator.PlayerManager.SetPlayerStateByIndex(playerIndex, message, true, (index) => {
            _mediator.CardManager.TurnCard();
        });
        _mediator.PlayerManager.SetPlayerEnlargeAnimationByIndex(_mediator.PlayerManager.GetCurrentPlayerIndex(), true);
    }

    private void ShowRemoveADTip()
    {
        int playCount = PlayerPrefs.GetInt("PlayCount");
        // The tip shows when PlayCount is a positive multiple of 4, such as 4, 8 or 12; zero is
        // excluded because 0 % 4 is also 0.
        if ((playCount != 0) && (playCount % 4 == 0))
        {
            _mediator.GameMenuManager.ShowHidePanelRemoveAdTip(true);
        }
    }

    private void ToCheckState()
    {
        if (CardLayerRefreshStyle)
        {
            _mediator.CardManager.AdjustCardsDistance();
        }

        // A card already shown lets players claim points; a new card must be named by the current
        // player.
        if (_mediator.CardManager.IsCardHasShowed)
        {
            ToAddScoreState();
        } else
        {
            ToNameCharacterState();
        }
    }

    private void ToNameCharacterState()
    {
        _mediator.GameMenuManager.ShowHideImageNewCard(true);
        _mediator.PlayerManager.SetPlayerStateByIndex(_mediator.PlayerManager.GetCurrentPlayerIndex(), MLManager._Instance.Texts.SET_CARD_NAME, true, _mediator.PlayerManager.SetPlayerRememberOK);
        _mediator.CardManager.SetCurrentCardMainInteractable(true);
    }

    private void ToAddScoreState()
    {
        // The clear comes first so no earlier state remains before every active player gets a
        // claim control bound to AddPlayerScore.
        _mediator.PlayerManager.SetTotalActivePlayersState(string.Empty, false, null);
        _mediator.PlayerManager.SetTotalActivePlayersState(MLManager._Instance.Texts.I_CORRECT_CARD_NAME, true, _mediator.PlayerManager.AddPlayerScore);
    }

    private void ToResultReadyState()
    {
        _mediator.GameMenuManager.ShowHideImageNewCard(false);
        _mediator.GameMenuManager.ShowHideImageResultTitle(true);
        _mediator.CardManager.RefreshTextCardStock();
        _mediator.CardManager.RefreshTextCardRemain(true);
        _mediator.GameMenuManager._buttonIndex.interactable = true;
        StartCoroutine(ToResultRewardState());
    }

    private IEnumerator ToResultRewardState()
    {
        // Keeps the result title on screen for three seconds before the card count starts.
        yield return new WaitForSeconds(3.0f);
        _mediator.GameMenuManager.ShowHideImageResultTitle(false);
        StartCoroutine(_mediator.PlayerManager.CountCard(CardCount));
    }

    private void ToGameoverState()
    {
        GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "game_complete");
        _mediator.GameMenuManager.ShowHideResultMenu(true);
    }

    public void GoToIndex()
    {
        if (CheckIsShowComment())
        {
            AdMobManager._Instance._canShowInterstitialAd = true;
            SceneManager.LoadScene(1);
        }
    }

    public void ReplayGame()
    {
        if (CheckIsShowComment())
        {
            AdMobManager._Instance._canShowInterstitialAd = true;
            SceneManager.LoadScene(2);
        }
    }

    private bool CheckIsShowComment()
    {
        // The first call only creates the key with 1 and lets the scene load. Later calls
        // increment it, and when it equals _showCommentOnCount the comment panel opens and the
        // load is skipped. With a threshold of 3, calls one and two load, call three shows the
        // panel, and call four stores 4 and loads again.
        if (PlayerPrefs.HasKey("IsCommented"))
        {
            int showCommentCount = PlayerPrefs.GetInt("IsCommented") + 1;
            PlayerPrefs.SetInt("IsCommented", showCommentCount);
            if (showCommentCount == _showCommentOnCount)
            {
                _mediator.CommentController.ShowHidePanel(true);
                return false;
            } 
            else
            {
                return true;
            }
        }
        else
        {
            

            if (!PlayerPrefs.HasKey("IsCommented"))
            {
                PlayerPrefs.SetInt("IsCommented", 1);
            }
            

            return true;
        }    
    }

    private void RandomizeAdRepeatCount()
    {
        // The integer overload of Random.Range excludes the maximum, so the result is 4, 5 or 6.
        _showAdRepeatCount = Random.Range(4, 7);
    }

    private void CheckIsShowAd()
    {
        // With an interval of 5, the fifth new turn resets the counter, tries the tap ad and picks
        // a fresh interval.
        _adCounter++;

        if (_adCounter == _showAdRepeatCount)
        {
            _adCounter = 0;
            OnShowTapAd();
            RandomizeAdRepeatCount();
        } else
        {
            // On an ad turn this branch is skipped; OnShowTapAd's early-game path or OnCloseTapAd
            // enables the button instead.
            _mediator.GameMenuManager._buttonIndex.interactable = true;
        }
    }

    private void OnShowTapAd()
    {
        // Any stored RemoveAd key suppresses the tap ad, whatever its value.
        if (!PlayerPrefs.HasKey("RemoveAd"))
        {
            if (PlayerPrefs.GetInt("PlayCount") > 2)
            {
                _mediator.GameMenuManager._tapAdFrame.SetActive(true);
                AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.POP_RECTANGLE, true);
            } 
            else
            {
                _mediator.GameMenuManager._buttonIndex.interactable = true;
            }        
        }
    }

    /// <summary>
    /// Hides the frame and the rectangle banner together, undoing what OnShowTapAd opened.
    /// </summary>
    public void OnCloseTapAd()
    {
        _mediator.GameMenuManager._tapAdFrame.SetActive(false);
        AdMobManager._Instance.ShowHideBannerView(AdMobManager.BannerType.POP_RECTANGLE, false);
        _mediator.GameMenuManager._buttonIndex.interactable = true;
    }
}
