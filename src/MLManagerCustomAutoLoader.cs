/*
 * Initializes the multi-language manager on Awake and loads the language at the index set in the
 * inspector.
 */
using UnityEngine;
using UnityMyMultiLanguage;

public class MLManagerCustomAutoLoader : MonoBehaviour
{
    public int _autoLoadLanguageIndex;

    void Awake()
    {
        MLManager.Init();
        MLManager._Instance.LoadLanguage(_autoLoadLanguageIndex);

        Debug.Log("My Multi-Language Auto loaded !!");
    }
}
