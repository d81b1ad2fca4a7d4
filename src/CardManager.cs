using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The deck, the face-up pile (stock) and the card being turned.
/// </summary>
public class CardManager : MonoBehaviour {

    public GameMediator _mediator;
    public Image _imageCurrentCard;
    public Button _buttonCurrentCard;
    public Text _textCardStock;
    public Text _textCardRemain;
    public Sprite _spriteCardBack;
    public Sprite[] _spriteCards;
    public RectTransform _deckLayerRoot;
    public RectTransform _stockLayerRoot;
    public float _cardLayerSpacing = 4f;

    /// <summary>
    /// May be overwritten by DebugManager.Awake, so nothing here resets them.
    /// </summary>
    public int CardTypeCount = 10;
    public int CardLayerCount = 5;

    public Action CallbackOnTurnCardEnd;

    /// <summary>
    /// Whether the last turned card's kind had been shown before in this game.
    /// </summary>
    public bool IsCardHasShowed { get; private set; }

    private List<int> _cardDeck = new List<int>();
    private List<int> _cardStock = new List<int>();
    private HashSet<int> _showedCards = new HashSet<int>();
    private int _currentCard = -1;
    private bool _isCurrentCardDrawn = false;
    private List<GameObject> _deckLayers = new List<GameObject>();
    private List<GameObject> _stockLayers = new List<GameObject>();

    public void CreateCardDeck(int cardCount)
    {
        _cardDeck.Clear();
        for (int i = 0; i < cardCount; i++)
        {
            _cardDeck.Add(i % CardTypeCount);
        }

        for (int i = _cardDeck.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            int card = _cardDeck[i];
            _cardDeck[i] = _cardDeck[j];
            _cardDeck[j] = card;
        }

        _cardStock.Clear();
        _showedCards.Clear();
        IsCardHasShowed = false;
        _currentCard = -1;
        _isCurrentCardDrawn = false;
    }

    public int GetCardDeckCount()
    {
        return _cardDeck.Count;
    }

    public int GetCardStockCount()
    {
        return _cardStock.Count;
    }

    /// <summary>
    /// Empties the face-up pile (taken by a player) and refreshes its count and layers.
    /// </summary>
    public void ClearCardStock()
    {
        _cardStock.Clear();
        RefreshTextCardStock();
        AdjustCardsDistance();
    }

    /// <summary>
    /// The deck's top card becomes the current card, face down.
    /// </summary>
    public void DrawCard()
    {
        if (_cardDeck.Count == 0)
        {
            return;
        }

        _currentCard = _cardDeck[_cardDeck.Count - 1];
        _cardDeck.RemoveAt(_cardDeck.Count - 1);
        _isCurrentCardDrawn = true;
        _imageCurrentCard.sprite = _spriteCardBack;
        SetCurrentCardMainInteractable(false);
    }

    /// <summary>
    /// Shows the current card and puts it on the pile; CallbackOnTurnCardEnd runs after the reveal.
    /// </summary>
    public void TurnCard()
    {
        if (!_isCurrentCardDrawn)
        {
            return;
        }

        _isCurrentCardDrawn = false;
        IsCardHasShowed = !_showedCards.Add(_currentCard);
        _imageCurrentCard.sprite = _spriteCards[_currentCard];
        _cardStock.Add(_currentCard);
        StartCoroutine(WaitTurnCardEnd());
    }

    private IEnumerator WaitTurnCardEnd()
    {
        yield return new WaitForSeconds(0.5f);
        CallbackOnTurnCardEnd?.Invoke();
    }

    public void RefreshTextCardStock()
    {
        _textCardStock.text = _cardStock.Count.ToString();
    }

    public void RefreshTextCardRemain(bool isActive)
    {
        _textCardRemain.text = _cardDeck.Count.ToString();
        _textCardRemain.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// One layer per card on each pile, at most CardLayerCount, evenly spaced.
    /// </summary>
    public void AdjustCardsDistance()
    {
        SetCardLayers(_deckLayers, _deckLayerRoot, "DeckLayer", _cardDeck.Count);
        SetCardLayers(_stockLayers, _stockLayerRoot, "StockLayer", _cardStock.Count);
    }

    private void SetCardLayers(List<GameObject> layers, RectTransform root, string layerName, int cardCount)
    {
        int layerCount = Math.Min(cardCount, CardLayerCount);
        while (layers.Count < layerCount)
        {
            GameObject layer = new GameObject(layerName + layers.Count);
            layer.AddComponent<Image>();
            layer.transform.SetParent(root);
            layers.Add(layer);
        }

        for (int i = 0; i < layers.Count; i++)
        {
            ((RectTransform)layers[i].transform).anchoredPosition = new Vector2(0, i * _cardLayerSpacing);
            layers[i].SetActive(i < layerCount);
        }
    }

    public void SetCurrentCardMainInteractable(bool isActive)
    {
        _buttonCurrentCard.interactable = isActive;
    }
}
