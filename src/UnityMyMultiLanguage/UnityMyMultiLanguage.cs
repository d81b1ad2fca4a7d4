/*
 * Loads localized text from Resources. An index file lists one folder per language, and each
 * folder holds a display-name file and a key=value text file. MLLoader reads the index and the
 * display names once, and builds a key-to-text dictionary for a chosen index when asked. MLManager
 * is a lazily created singleton that holds the loader and the current MLTexts; it loads by index
 * or by language name, and falls back to English when a name has no folder. Position i in the
 * folder list and in the display-name list refers to the same language.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace UnityMyMultiLanguage
{
    public static class MLDefinition
    {
        /// <summary>
        /// Lines may end in either form; with RemoveEmptyEntries, blank lines are dropped as well.
        /// </summary>
        public static readonly string[] mlSplitPatterns = { "\n", "\r\n" };

        public const string basePath = "/Resources/UnityMyMultiLanguage";

        public const string basePathSimple = "UnityMyMultiLanguage";

        public const string basePathMLText = "/UnityMyMultiLanguage/Scripts/Main/MLTexts.cs";

        public const string languageTextFileName = "/LanguageText";

        public const string pathKeywordFileName = "/LanguagesPathKeyword";

        public const string keywordFileName = "/LanguageKeyword";

        public const string fileType = ".txt";
    }

    public class MLInitializer : MonoBehaviour
    {
        void Awake()
        {
            Debug.Log("-> ML Init Start !");
            MLManager.Init();
            // The SystemLanguage enum name, such as English, is matched against the folder names.
            MLManager._Instance.LoadLanguage(Application.systemLanguage.ToString());
            Debug.Log("-> ML Init Ready !");
        }
    }

    public class MLLoader
    {
        List<string> _pathKeyword;

        List<string> _keyword;

        public MLLoader()
        {
            SetLanguageKey();
        }

        void SetLanguageKey()
        {
            TextAsset _pathKeywordData = Resources.Load<TextAsset>(MLDefinition.basePathSimple + MLDefinition.pathKeywordFileName);
            // Each nonempty line of the index file is a folder name.
            _pathKeyword = SerializeData(_pathKeywordData.text);

            _keyword = new List<string>();
            foreach (var item in _pathKeyword)
            {
                TextAsset _keywordData = Resources.Load<TextAsset>(MLDefinition.basePathSimple + '/' + item + MLDefinition.keywordFileName);
                // Only the first nonempty line of each keyword file becomes the display name, so
                // _keyword lines up index for index with _pathKeyword.
                _keyword.Add(_keywordData.text.Split(MLDefinition.mlSplitPatterns,System.StringSplitOptions.RemoveEmptyEntries)[0]);
            }
        }

        public List<string> GetLanguagesPathKeyword()
        {
            return _pathKeyword;
        }

        public List<string> GetLanguagesKeyword()
        {
            return _keyword;
        }

        public Dictionary<string,string> GetLanguageData(int languageIndex)
        {
            // An index outside the folder list makes the List indexer throw.
            TextAsset _languageTextData = Resources.Load<TextAsset>(MLDefinition.basePathSimple + '/' + _pathKeyword[languageIndex] + MLDefinition.languageTextFileName);
            List<string> _deserializeData = SerializeData(_languageTextData.text);

            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (var item in _deserializeData)
            {
                // Any line containing a bracket or '//' is skipped, including a value line that
                // merely contains one.
                if (item.Contains("[") || item.Contains("]") || item.Contains("//"))
                    continue;
                string _validItem = ClearLanguageDataInvalidSpace(item);
                // RemoveEmptyEntries drops empty pieces, and _pair[1] holds the text up to any
                // second '='.
                string[] _pair = _validItem.Split(new string[] { "=" }, System.StringSplitOptions.RemoveEmptyEntries);
                // A literal backslash-n in the file becomes a newline; a repeated key makes
                // Dictionary.Add throw.
                result.Add(_pair[0], _pair[1].Replace("\\n","\n"));
            }
            return result;
        }

        List<string> SerializeData(string text)
        {
            string[] _validData = text.Split(MLDefinition.mlSplitPatterns, System.StringSplitOptions.RemoveEmptyEntries);
            return new List<string>(_validData);
        }

        /// <summary>
        /// Removes every space before the first '=' and the run of spaces right after it, and keeps
        /// the spaces inside the value. Example: for "title = Hello world" it deletes index 5, then
        /// deletes the space at 7 from position 6 because one character is already gone, then stops
        /// at 'H', which gives "title=Hello world".
        /// </summary>
        string ClearLanguageDataInvalidSpace(string item)
        {
            bool _isBeforeFirstEqualSign = true;

            int _deleteCounter = 0;

            StringBuilder result = new StringBuilder(item);

            for (int i = 0; i < item.Length; i++)
            {
                if (item[i] != ' ' && _isBeforeFirstEqualSign == false)
                    break;
                if (item[i] == ' ')
                {
                    result.Remove(i - _deleteCounter, 1);
                    _deleteCounter++;
                }
                else if (item[i] == '=')
                {
                    _isBeforeFirstEqualSign = false;
                }
            }
            return result.ToString();
        }
    }

    public class MLManager
    {
        public static MLManager _Instance;

        MLLoader _loader;

        MLTexts _datas;

        string _language;

        private MLManager()
        {
        }

        public MLTexts Texts
        {
            get { return _datas; }
        }

        public string Language
        {
            get { return _language; }
        }

        public List<string> GetLanguagesType()
        {
            return _loader.GetLanguagesKeyword();
        }

        public void LoadLanguage(int index)
        {
            // Builds the texts first, then records the folder name as the current language.
            _datas = new MLTexts(_loader, index);
            _language = _loader.GetLanguagesPathKeyword()[index];
        }

        public void LoadLanguage(string name)
        {
            // Set before the mapping and the lookup, so after a failure it holds the requested
            // name while the previous texts stay loaded; on success, LoadLanguage(int) replaces it
            // with the folder name.
            _language = name;
            // Only the exact name Chinese is mapped; other names pass through unchanged.
            if (name == "Chinese")
            {
                name = "ChineseTraditional";
                Debug.Log("Found \"Chinese\" Keyword. Convert to \"ChineseTraditional\" Language.");
            }

            try
            {
                int _index = FindLanguageIndex(name);

                if (_index == -1)
                {
                    Debug.LogWarning(string.Format("\"{0}\" Language Support Not Found !",name));

                    _index = FindLanguageIndex("English");

                    if (_index == -1)
                    {
                        throw new System.Exception("\"English\" Language Support Not Found !");
                    }
                }
                LoadLanguage(_index);
            }
            catch (System.Exception e)
            {
                // The error is logged and not rethrown.
                Debug.LogError(e.Message);
            }
        }

        public static void Init()
        {
            // Later calls do nothing, so every entry point can call Init before use.
            if (_Instance == null)
            {
                _Instance = new MLManager();
                _Instance._loader = new MLLoader();
                Debug.Log("-> My Multi-Language Ready !!");
            }
        }

        /// <summary>
        /// Matches folder names exactly and case-sensitively, and returns -1 when none matches.
        /// </summary>
        int FindLanguageIndex(string name)
        {
            List<string> langKeys = _loader.GetLanguagesPathKeyword();
            for (int i = 0; i < langKeys.Count; i++)
            {
                if (langKeys[i] == name)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
