/*
 * Plays the game build from the menu through its game scene, driving seats, cards and menus with
 * console commands sent through Launch and Type and reading state back from the live components.
 * The helpers chain the usual steps: JoinAndStart presses Play, joins the given seats and starts,
 * PlayTurn plays one card, and DebugGame first sets a one-kind, four-card deck from the debug
 * panel. PlayerPrefs counters stored before launching choose when ads, tips and the review panel
 * appear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityMyGoogleAds;
using Xunit;

public class GameTests : PlayTest
{
    /// <summary>
    /// Found afresh on each access, so it always reads the component of the current scene rather
    /// than one held over from an earlier load.
    /// </summary>
    static PlayerManager Players
    {
        get { return Find<PlayerManager>(); }
    }

    static CardManager Cards
    {
        get { return Find<CardManager>(); }
    }

    static GameMenuManager Menu
    {
        get { return Find<GameMenuManager>(); }
    }

    /// <summary>
    /// Seats are 0-based indexes into PlayerManager's arrays; seat 0 is the object Builds names
    /// Seat1.
    /// </summary>
    static string Tap(int seat)
    {
        return Type("PlayerManager OnPlayerButtonClick " + seat);
    }

    static string JoinAndStart(params int[] seats)
    {
        Launch("game", "IndexController OnButtonPlayClick");
        foreach (int seat in seats)
        {
            Tap(seat);
        }
        return Type("GameController StartGame");
    }

    /// <summary>The current seat turns the card; a new kind is confirmed by that seat, a known one taken by winner.</summary>
    static string PlayTurn(int winner)
    {
        int current = Players.GetCurrentPlayerIndex();
        // C# evaluates left to right, so IsCardHasShowed is read only after the first tap has
        // turned the card.
        return Tap(current) + Tap(Cards.IsCardHasShowed ? winner : current);
    }

    static int Score(int seat)
    {
        // int.Parse throws when the score text is not a number, which fails the test.
        return int.Parse(Players._textPlayerScores[seat].text);
    }

    /// <summary>A game of four cards of one kind, set from the debug panel.</summary>
    static string DebugGame(params int[] seats)
    {
        Launch("game", "IndexController OnButtonPlayClick", "DebugManager ShowHideDebugPanel", "set DebugManager._dpCardLayerRefreshStyle 1",
            "set DebugManager._cardLayerCount 3", "set DebugManager._cardTypeCount 1", "set DebugManager._cardCount 4");
        // OnSetOk's output is kept and joined to the start output, so the returned text covers
        // both the settings and the start.
        string output = Type("DebugManager OnSetOk");
        foreach (int seat in seats)
        {
            Tap(seat);
        }
        return output + Type("GameController StartGame");
    }

    [Fact]
    public void PlayOpensTheGameScene()
    {
        string output = Launch("game", "IndexController OnButtonPlayClick", "show");

        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // Seat 0's state text is named Seat1State, because Builds names seat i as Seat(i+1) and
        // appends State to its child.
        Assert.Contains("Seat1State \"Tap to Join\"", output);
        // The game scene shows the top banner, unlike the menu's bottom one.
        Assert.Contains("Banner ad shown: 320x50 at Top", output);
    }

    [Fact]
    public void SeatsJoinAndTheStartButtonTurnsActiveAtTwo()
    {
        Launch("game", "IndexController OnButtonPlayClick");
        Animator start = Menu._animatorGameStart;

        Tap(4);
        // A second tap on a joined seat keeps it joined, and one seat alone does not activate
        // Start.
        Tap(4);
        Assert.Equal("Joined", Players._textPlayerStates[4].text);
        Assert.False(start.GetBool("IsActive"));

        Tap(1);
        Assert.True(start.GetBool("IsActive"));
    }

    [Fact]
    public void AWholeGameDealsTheDeckAndCountsTheScores()
    {
        string output = JoinAndStart(0, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayCount"));
        Assert.Contains("gamecount_1 / game_start", output);
        Assert.False(Menu._buttonGameStart.gameObject.activeSelf);
        // Seat 1 did not join, so its button is hidden once the game starts.
        Assert.False(Players._playerButtons[1].gameObject.activeSelf);

        // One turn per card of the default 40-card deck.
        for (int card = 0; card < 40; card++)
        {
            Assert.False(Menu._resultMenuGroup.activeSelf);
            // The winner is always the seat that is not current, so each known card goes to the
            // other player.
            output += PlayTurn(Players.GetCurrentPlayerIndex() == 0 ? 2 : 0);
        }

        Assert.True(Menu._resultMenuGroup.activeSelf);
        Assert.False(Menu._textGameResult.gameObject.activeSelf);
        // Every card ends up in one of the two scores.
        Assert.Equal(40, Score(0) + Score(2));
        Assert.Contains("gamecount_1 / game_complete", output);
    }

    [Fact]
    public void TheTurnOrderIsTheJoinedSeatsInSeatOrder()
    {
        // The join order 5, 1, 3 differs from seat order, so the check below shows that seat order
        // decides the turns.
        JoinAndStart(5, 1, 3);
        int first = Players.GetCurrentPlayerIndex();
        int[] order = { 1, 3, 5 };

        for (int turn = 1; turn <= 4; turn++)
        {
            PlayTurn(first);
            // Worked example: if seat 3 starts, its index in order is 1, so turn 1 expects
            // order[2] = 5 and turn 2 expects order[(1 + 2) % 3] = order[0] = 1.
            Assert.Equal(order[(System.Array.IndexOf(order, first) + turn) % 3], Players.GetCurrentPlayerIndex());
        }
    }

    [Fact]
    public void TheFirstTapOnAKnownCreatureTakesThePileAndLaterTapsChangeNothing()
    {
        // With one kind, the first card is new and every later card matches it.
        DebugGame(0, 1);
        int current = Players.GetCurrentPlayerIndex();
        int other = 1 - current;
        Tap(other);
        Assert.Equal(0, Cards.GetCardStockCount());

        // The current seat turns the first card; being a new kind it must be named, and the second
        // tap confirms it.
        Tap(current);
        Assert.False(Cards.IsCardHasShowed);
        Assert.Equal("Give It a Name!", Players._textPlayerStates[current].text);
        Tap(current);

        // The turn has passed to other, whose card matches; other's first tap takes the two-card
        // pile and the second tap changes nothing.
        Tap(Players.GetCurrentPlayerIndex());
        Assert.True(Cards.IsCardHasShowed);
        Assert.Equal("I Called It!", Players._textPlayerStates[other].text);
        Tap(other);
        Tap(other);

        // Two cards, both taken by other: 2 for other and 0 for current.
        Assert.Equal(2, Score(other));
        Assert.Equal(0, Score(current));
        Assert.Equal(0, Cards.GetCardStockCount());
    }

    [Fact]
    public void DebugValuesApplyToTheNextLoadOnly()
    {
        Assert.Contains("Debug Mode !!", DebugGame(0, 1));
        // Style 1 from the panel reads back as false, and the 3 layers reach the cards.
        Assert.False(Find<GameController>().CardLayerRefreshStyle);
        Assert.Equal(3, Cards.CardLayerCount);

        // The first card is new, so PlayTurn has the current seat name it; the three after it are
        // all known.
        PlayTurn(0);
        Assert.False(Cards.IsCardHasShowed);
        for (int card = 1; card < 4; card++)
        {
            PlayTurn(Players.GetCurrentPlayerIndex());
            Assert.True(Cards.IsCardHasShowed);
        }
        Assert.True(Menu._resultMenuGroup.activeSelf);
        Assert.Equal(4, Score(0) + Score(1));

        // Replay loads the scene in normal mode again, and the card count is back to the default
        // 40.
        Assert.Contains("Normal Mode !!", Type("GameController ReplayGame"));
        Assert.Equal(40, Find<GameController>().CardCount);
    }

    [Fact]
    public void ATapAdShowsEveryFourToSixTurnsAfterTwoGames()
    {
        // Starting a game raises the stored count by one (0 becomes 1 in the whole-game test), so
        // this game counts as the third.
        PlayerPrefs.SetInt("PlayCount", 2);
        JoinAndStart(0, 1);
        // turns ends one above the number of PlayTurn calls made before the frame appears: 3 calls
        // give 4.
        int turns = 1;
        while (!Menu._tapAdFrame.activeSelf)
        {
            PlayTurn(0);
            turns++;
        }

        Assert.InRange(turns, 4, 6);
        // Closing hides the 500x416 Center tap rectangle and makes the index button usable again.
        Assert.Contains("Banner ad hidden: 500x416 at Center", Type("GameController OnCloseTapAd"));
        Assert.False(Menu._tapAdFrame.activeSelf);
        Assert.True(Menu._buttonIndex.interactable);
    }

    [Fact]
    public void LeavingAsksFirstAndTheThirdExitOrReplayOpensTheReview()
    {
        // With a stored count of 3, asking to leave already shows an interstitial.
        PlayerPrefs.SetInt("PlayCount", 3);
        Launch("game", "IndexController OnButtonPlayClick");

        Assert.Contains("Interstitial ad shown", Type("GameMenuManager ShowHidePanelConfirmBackToIndex true"));
        Assert.True(Menu._panelConfirmBackToIndex.activeSelf);
        Type("GameMenuManager BackToIndex");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        // The replay stores IsCommented 1, and the exit through GoToIndex then stores 2.
        Type("IndexController OnButtonPlayClick", "GameController ReplayGame");
        Assert.Equal(1, PlayerPrefs.GetInt("IsCommented"));
        Type("GameController GoToIndex", "IndexController OnButtonPlayClick");
        Assert.Equal(2, PlayerPrefs.GetInt("IsCommented"));

        // With 2 stored, this replay opens the review panel and stays in the game scene.
        Type("GameController ReplayGame");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Find<CommentController>()._commentPanel.activeSelf);
    }

    [Fact]
    public void AnInterstitialStillWaitingToLoadStopsWhenTheAdsAreReleased()
    {
        PlayerPrefs.SetInt("PlayCount", 3);
        // With test mode off the interstitial cannot load, so the three confirm requests leave a
        // show attempt waiting; auto release is turned on only just before leaving.
        Launch("game", "set AdMobManager._isTestMode false", "IndexController OnButtonPlayClick",
            "GameMenuManager ShowHidePanelConfirmBackToIndex true", "GameMenuManager ShowHidePanelConfirmBackToIndex true",
            "GameMenuManager ShowHidePanelConfirmBackToIndex true", "set AdMobManager._isAutoReleaseOnSceneLoaded true");

        // Leaving releases the interstitial and stops the waiting attempt, and the menu scene
        // still loads.
        string output = Type("GameMenuManager BackToIndex");

        Assert.Contains("-> Release Interstitial Ad !", output);
        Assert.Contains("-> Interstitial Ad Stop Try Showing !!", output);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RemoveAdsInTheGameChangesTheLayoutOnlyWhenPaid()
    {
        Launch("game", "IndexController OnButtonPlayClick");
        // Without a paying store, the popup purchase only logs its event and the remove-ad bar
        // stays.
        Assert.Contains("purchase_popup", Type("GameMenuManager OnButtonRemoveAdByPopUp"));
        Assert.True(Menu._objRemoveAd.activeSelf);

        UnityPurchasing.storePays = true;
        string output = Type("GameMenuManager OnButtonRemoveAdByBar");

        Assert.Contains("purchase_game_complete", output);
        Assert.False(Menu._objRemoveAd.activeSelf);
        // A paid purchase hides the bar and moves the menu group to (0, -65).
        Assert.Equal(new Vector2(0, -65), Menu._objGameMenuManager.GetComponent<RectTransform>().anchoredPosition);
        Assert.True(AdMobManager._Instance.CheckIsDisabledAds());
    }

    [Theory]
    [InlineData(3, false)]
    [InlineData(4, true)]
    public void TheRemoveAdTipShowsEveryFourthGame(int playCount, bool shown)
    {
        // Only the count stored before launch differs: 4 shows the tip after Play, 3 does not.
        PlayerPrefs.SetInt("PlayCount", playCount);
        Launch("game", "IndexController OnButtonPlayClick");

        Assert.Equal(shown, Menu._panelRemoveAdTip.activeSelf);
    }
}
