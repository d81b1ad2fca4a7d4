/*
 * Fills a toggle group with one toggle per available language, then applies the chosen language
 * and switches scenes. Toggles are added in the order of the manager's language list, so a
 * toggle's position in the group is the language index that LoadLanguage receives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityMyMultiLanguage;

public class MLScrollView : MonoBehaviour
{
    public GameObject _scrollView;

    public CustomToggle _languageTogglePrefab;

    public CustomToggleGroup _customToggleGroup;

    public int _loadSceneIndex;

    void Start()
    {
        MLManager.Init();
        List<string> _languageKeys = MLManager._Instance.GetLanguagesType();
        foreach (var key in _languageKeys)
        {
            CustomToggle customToggle = Instantiate(_languageTogglePrefab);
            _customToggleGroup.Add(customToggle);
            customToggle._label.text = key;
        }
        _customToggleGroup.Select(0);
    }

    public void OnSetLanguageButtonClick()
    {
        MLManager._Instance.LoadLanguage(_customToggleGroup.GetActiveIndex());
        SceneManager.LoadScene(_loadSceneIndex);
    }

    public void ShowHideScrollView()
    {
        bool isActive = _scrollView.activeInHierarchy;
        _scrollView.SetActive(!isActive);
    }
}
