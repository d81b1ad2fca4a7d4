// Stand-in for the four Unity builds and their scene files: each scene's components, one object
// each, and the few inspector values that differ from the code's defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityIAPManager;
using UnityMyGoogleAds;
using UnityMyMultiLanguage;
using UnityMyUnityAds;

namespace UnityPlayer
{
    /// <summary>
    /// Maps each build name to its scenes. Each Scene pairs its component types, one object each,
    /// with an optional callback, left null where the defaults suffice. The callback receives an
    /// Objects view whose Get returns the first component of a type and throws when there is none.
    /// The callbacks set inspector fields, parent texts with Under and make named children with
    /// Child. They also deactivate panels that start hidden, and RemoveFromScene drops an object
    /// and, recursively, its children from Engine.Objects.
    /// </summary>
    public static class Builds
    {
        public class Scene
        {
            public Type[] Components;
            public Action<Objects> Values;

            public Scene(Action<Objects> values, params Type[] components)
            {
                Components = components;
                Values = values;
            }
        }

        /// <summary>The components of the scene being built.</summary>
        public class Objects
        {
            readonly List<Component> _components;

            public Objects(List<Component> components)
            {
                _components = components;
            }

            public T Get<T>() where T : Component
            {
                return _components.OfType<T>().First();
            }
        }

        public static readonly Dictionary<string, Scene[]> All = new Dictionary<string, Scene[]>
        {
            ["game"] = new[]
            {
                new Scene(s =>
                {
                    s.Get<AdMobManager>()._isTestMode = true;
                    s.Get<AdMobManager>()._isAutoReleaseOnSceneLoaded = false;
                }, typeof(AdMobManager), typeof(UnityAdsManager), typeof(MyIAPManager), typeof(InitManager)),
                new Scene(s =>
                {
                    AddScaler(s);
                    IndexController index = s.Get<IndexController>();
                    IndexView view = s.Get<IndexView>();
                    Under(index._buttonRemoveAd, view._textNoAds);
                    Under(index._buttonRestore, view._textRestore);
                    Under(index._tutorialPanel, view._textTutorialTitleHowToPlay, view._textTutorialPeopleOpenCard, view._textTutorialSerCardName,
                        view._textTutorialGetScore, view._textTutorailGameResult, view._textTutorialIceMan, view._textTutorialSayIceMan,
                        view._textTutorialWhatIsThis, view._textTutorialCorrect);
                    index._tutorialPanel.SetActive(false);
                }, typeof(CanvasScalerManager), typeof(IndexController), typeof(IndexView), typeof(GoToApp)),
                new Scene(s =>
                {
                    AddScaler(s);
                    GameMenuManager menu = s.Get<GameMenuManager>();
                    Under(menu._objRemoveAd, menu._textRemoveAd);
                    Under(menu._buttonGameStart.gameObject, menu._textGameStart);
                    Under(menu._resultMenuGroup, menu._textToIndex, menu._textReplay);
                    Under(menu._panelConfirmBackToIndex, menu._textIsBackToIndex, menu._textBackToIndexOK, menu._textBackToIndexCancel);
                    DebugManager debug = s.Get<DebugManager>();
                    Under(debug._debugPanel, debug._dpCardLayerRefreshStyle, debug._cardLayerCount, debug._cardTypeCount, debug._cardCount);
                    foreach (var hidden in new[] { menu._panelConfirmBackToIndex, menu._panelRemoveAdTip, menu._tapAdFrame, menu._resultMenuGroup,
                        menu._textGameResult.gameObject, menu._textIsNewCard.gameObject, debug._debugPanel, s.Get<CommentController>()._commentPanel })
                    {
                        hidden.SetActive(false);
                    }
                    PlayerManager players = s.Get<PlayerManager>();
                    players._playerButtons = new Button[6];
                    players._playerAnimators = new Animator[6];
                    players._textPlayerStates = new Text[6];
                    players._textPlayerScores = new Text[6];
                    for (int i = 0; i < 6; i++)
                    {
                        var seat = new GameObject("Seat" + (i + 1));
                        seat.transform.SetParent(players.transform);
                        players._playerButtons[i] = seat.AddComponent<Button>();
                        players._playerAnimators[i] = seat.AddComponent<Animator>();
                        players._textPlayerStates[i] = Child<Text>(seat, "State");
                        players._textPlayerScores[i] = Child<Text>(seat, "Score");
                    }
                    CardManager cards = s.Get<CardManager>();
                    cards._spriteCardBack = new Sprite { name = "CardBack" };
                    cards._spriteCards = Enumerable.Range(1, cards.CardTypeCount).Select(k => new Sprite { name = "Card" + k }).ToArray();
                }, typeof(CanvasScalerManager), typeof(GameMediator), typeof(GameController), typeof(GameMenuManager), typeof(PlayerManager),
                    typeof(CardManager), typeof(CommentController), typeof(DebugManager)),
            },
            ["mldemo"] = new[]
            {
                new Scene(null, typeof(MLInitializer), typeof(MLManagerCustomAutoLoader), typeof(MLDemoInit)),
                new Scene(s =>
                {
                    MLScrollView scrollView = s.Get<MLScrollView>();
                    scrollView._loadSceneIndex = 2;
                    Under(scrollView._scrollView, s.Get<CustomToggleGroup>());
                    // The toggle is a prefab: an asset outside the scene, copied by Instantiate.
                    RemoveFromScene(s.Get<CustomToggle>().gameObject);
                }, typeof(MLScrollView), typeof(CustomToggleGroup), typeof(CustomToggle)),
                new Scene(null, typeof(MLDemoMain)),
            },
            ["unityadsdemo"] = new[]
            {
                new Scene(null, typeof(UnityAdsManager), typeof(UnityAdsDemoInit)),
                new Scene(s =>
                {
                    UnityAdsDemo demo = s.Get<UnityAdsDemo>();
                    demo.Finish.SetActive(false);
                    demo.Skip.SetActive(false);
                    demo.Fail.SetActive(false);
                }, typeof(UnityAdsDemo)),
            },
            ["admobdemo"] = new[]
            {
                new Scene(s => s.Get<AdMobManager>()._isTestMode = true, typeof(AdMobManager), typeof(UnityMyAdDemoInit)),
                new Scene(null, typeof(UnityMyAdDemoMain)),
            },
        };

        /// <summary>A CanvasScaler on the CanvasScalerManager's object, as the canvas has.</summary>
        static void AddScaler(Objects s)
        {
            s.Get<CanvasScalerManager>().gameObject.AddComponent<CanvasScaler>();
        }

        static void Under(GameObject parent, params Component[] children)
        {
            foreach (var child in children)
            {
                child.transform.SetParent(parent.transform);
            }
        }

        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(parent.name + name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }

        static void RemoveFromScene(GameObject gameObject)
        {
            Engine.Objects.Remove(gameObject);
            gameObject.transform.children.ForEach(c => RemoveFromScene(c.gameObject));
        }
    }
}
