/*
 * Lets a tester set deck options in a panel, store them in PlayerPrefs and reload the active
 * scene. On the next Awake, a one-shot flag makes the stored values go to GameController and
 * CardManager. The flag is then cleared, so later loads run with the normal values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugManager : MonoBehaviour {

    public GameController _gameController;
    public GameMediator _gameMediator;
    public GameObject _debugPanel;
    public Dropdown _dpCardLayerRefreshStyle;
    public InputField _cardLayerCount;
    public InputField _cardTypeCount;
    public InputField _cardCount;

    private void Awake()
    {
        int isDebug = PlayerPrefs.GetInt("IsDebugValueActive");
        if (isDebug == 1)
        {
            Debug.Log("Debug Mode !!");
            // The flag is cleared before the values are applied, so an override lasts for exactly
            // one scene load.
            PlayerPrefs.SetInt("IsDebugValueActive", 0);

            // Dropdown index 0 maps to true; any other index maps to false.
            _gameController.CardLayerRefreshStyle = PlayerPrefs.GetInt("DebugCLRS") == 0;
            _gameMediator.CardManager.CardLayerCount = PlayerPrefs.GetInt("DebugCardLayerCount");
            _gameMediator.CardManager.CardTypeCount = PlayerPrefs.GetInt("DebugCardTypeCount");
            _gameController.CardCount = PlayerPrefs.GetInt("DebugCardCount");
        }
        else
        {
            Debug.Log("Normal Mode !!");
        }         
    }

    public void ShowHideDebugPanel()
    {
        bool isActive = _debugPanel.activeInHierarchy;
        _debugPanel.SetActive(!isActive);
    }

    public void OnSetOk()
    {
        PlayerPrefs.SetInt("DebugCLRS", _dpCardLayerRefreshStyle.value);
        // int.Parse throws on empty or non-numeric text; the flag is set only after all three
        // parse, so after a throw nothing is applied or reloaded.
        PlayerPrefs.SetInt("DebugCardLayerCount", int.Parse(_cardLayerCount.text));
        PlayerPrefs.SetInt("DebugCardTypeCount", int.Parse(_cardTypeCount.text));
        PlayerPrefs.SetInt("DebugCardCount", int.Parse(_cardCount.text));
        PlayerPrefs.SetInt("IsDebugValueActive", 1);

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void OnApplicationQuit()
    {
        // Clearing the flag on quit keeps an unapplied override from carrying into the next
        // launch.
        PlayerPrefs.SetInt("IsDebugValueActive", 0);
    }
}
