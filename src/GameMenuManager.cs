/*
 * Runs the game-screen UI. Start sets localized labels, and other methods toggle panels and texts
 * on request from GameController. For remove-ads, each purchase button records whether it came
 * from the pop-up or the bar, then calls the IAP manager. OnRemoveAdsSuccess uses that stored
 * source to log the matching completion event and shifts the layout. Start applies the same shift
 * when a RemoveAd key is present, so it holds across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityIAPManager;
using UnityMyMultiLanguage;
using UnityEngine.SceneManagement;

public class GameMenuManager : MonoBehaviour {

    /// <summary>
    /// ToString on this member supplies the Animator bool parameter name, so renaming the member
    /// changes which parameter is set.
    /// </summary>
    public enum animationGameStart
    {
        IsActive
    }

    private enum PurchaseType
    {
        PopUp,
        Bar
    }

    public GameObject _objRemoveAd;
    public GameObject _objGameMenuManager;
    public GameObject _objBackToIndex;
    public GameObject _resultMenuGroup;
    public Text _textToIndex;
    public Text _textReplay;
    public Button _buttonGameStart;
    public Button _buttonIndex;
    public Animator _animatorGameStart;
    public GameObject _panelConfirmBackToIndex;
    public GameObject _panelRemoveAdTip;
    public Text _textIsBackToIndex;
    public Text _textBackToIndexOK;
    public Text _textBackToIndexCancel;
    public Text _textIsNewCard;
    public Text _textGameResult;
    public Text _textRemoveAd;
    public Text _textGameStart;
    public Text _textCardStockTitle;
    public Text _textCardDeckTitle;

    public GameObject _tapAdFrame;

    private int _minPlayerCount;

    /// <summary>
    /// Stays PopUp, the first enum value, if OnRemoveAdsSuccess runs before any purchase button is
    /// pressed in this scene.
    /// </summary>
    private PurchaseType _purchaseType;

    private void Start()
    {
        if (PlayerPrefs.HasKey("RemoveAd"))
        {
            ChangeLayout();
        }

        MLTexts mlTexts = MLManager._Instance.Texts;
        _textToIndex.text = mlTexts.EXIT;
        _textReplay.text = mlTexts.PLAY_AGAIN;
        _textIsBackToIndex.text = mlTexts.IS_BACK_TO_INDEX;
        _textBackToIndexOK.text = mlTexts.BACK_TO_INDEX_OK;
        _textBackToIndexCancel.text = mlTexts.BACK_TO_INDEX_CANCEL;
        _textIsNewCard.text = mlTexts.IS_NEW_CARD;
        _textGameResult.text = mlTexts.GAME_RESULT;
        _textRemoveAd.text = mlTexts.GAME_REMOVE_AD;
        _textGameStart.text = mlTexts.GAME_START;
        _textCardDeckTitle.text = mlTexts.CARD_DECK_TITLE;
        _textCardStockTitle.text = mlTexts.CARD_STOCK_TITLE;
    }

    public void ShowHidePanelConfirmBackToIndex(bool isActive)
    {
        _panelConfirmBackToIndex.SetActive(isActive);

        // Only opening the panel can show the interstitial, and only once PlayCount exceeds 2;
        // closing it never does.
        if (isActive && (PlayerPrefs.GetInt("PlayCount") > 2))
        {
            UnityMyGoogleAds.AdMobManager._Instance.ShowInterstitialAd();
        }
    }

    public void ShowHidePanelRemoveAdTip(bool isActive)
    {
        _panelRemoveAdTip.SetActive(isActive);
    }

    public void BackToIndex()
    {
        SceneManager.LoadScene(1);
    }

    public void SetMinPlayerCount(int minCount)
    {
        _minPlayerCount = minCount;
    }

    public void CheckButtonGameStartState(int playerCount)
    {
        // With a minimum of 2, player counts of 2 or more turn the start animation on, and a count
        // of 1 turns it off.
        if (playerCount >= _minPlayerCount)
        {
            _animatorGameStart.SetBool(animationGameStart.IsActive.ToString(), true);
        }
        else
        {
            _animatorGameStart.SetBool(animationGameStart.IsActive.ToString(), false);
        }
    }

    public void SetGameStart()
    {
        _buttonGameStart.gameObject.SetActive(false);
    }

    public void ShowHideResultMenu(bool isActive)
    {
        _resultMenuGroup.SetActive(isActive);
    }

    public void ShowHideImageNewCard(bool isActive)
    {
        _textIsNewCard.gameObject.SetActive(isActive);
    }

    public void ShowHideImageResultTitle(bool isActive)
    {
        _textGameResult.gameObject.SetActive(isActive);
    }

    public void OnButtonRemoveAdByPopUp()
    {
        GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "purchase_popup");
        _purchaseType = PurchaseType.PopUp;
        OnButtonRemoveAdsClick();
    }

    public void OnButtonRemoveAdByBar()
    {
        GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "purchase_game");
        _purchaseType = PurchaseType.Bar;
        OnButtonRemoveAdsClick();
    }

    private void OnButtonRemoveAdsClick()
    {
        MyIAPManager._Instance.BuyRemoveAds();
    }

    public void OnRemoveAdsSuccess()
    {
        ChangeLayout();

        if (_purchaseType == PurchaseType.PopUp)
        {
            GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "purchase_popup_complete");
        } else if(_purchaseType == PurchaseType.Bar)
        {
            GoogleAnalyticsManager.LogStringEvent("select_content", "gamecount_" + PlayerPrefs.GetInt("PlayCount").ToString(), "purchase_game_complete");
        }

        print("Remove AD !!");
    }

    private void ChangeLayout()
    {
        RectTransform gameMenuRect = _objGameMenuManager.GetComponent<RectTransform>();
        // Start and OnRemoveAdsSuccess both set these fixed absolute positions, so repeated calls
        // give the same layout instead of moving it further.
        gameMenuRect.anchoredPosition = new Vector2(0, -65);

        RectTransform backToIndexRect = _objBackToIndex.GetComponent<RectTransform>();
        backToIndexRect.anchoredPosition = new Vector2(-400, -41);

        _objRemoveAd.SetActive(false);
    }
}
