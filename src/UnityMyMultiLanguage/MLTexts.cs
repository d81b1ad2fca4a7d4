/*
 * Wraps one language's key-to-text dictionary, fetched once from an MLLoader at construction,
 * behind a read-only property per text key. Each property looks up the key spelled exactly like
 * its own name, so the loader's data must use those same keys. A key missing from the dictionary
 * makes its getter throw KeyNotFoundException instead of returning a fallback text.
 */
using System.Collections.Generic;

namespace UnityMyMultiLanguage
{
    /// <summary>
    /// Language texts wrapper.
    /// </summary>
    public class MLTexts
    {
        /// <summary>
        /// Set once in the constructor; readonly fixes the reference but not the entries, so any
        /// change made to the same dictionary elsewhere shows through these properties.
        /// </summary>
        private readonly Dictionary<string, string> _data;

        /// <summary>
        /// Create from MLLoader and language index.
        /// </summary>
        public MLTexts(MLLoader loader, int languageIndex)
        {
            // The texts are read from the loader only here, so switching language needs a new
            // MLTexts built with the other index.
            _data = loader.GetLanguageData(languageIndex);
        }



        /// <summary>
        /// Each getter repeats the lookup on every read, so a missing key fails at its first
        /// access, not when the object is constructed.
        /// </summary>
        public string RESTORE_PURCHASE
        {
            get { return _data["RESTORE_PURCHASE"]; }
        }

        public string INDEX_REMOVE_AD
        {
            get { return _data["INDEX_REMOVE_AD"]; }
        }

        public string GAME_REMOVE_AD
        {
            get { return _data["GAME_REMOVE_AD"]; }
        }

        public string PLAY
        {
            get { return _data["PLAY"]; }
        }

        public string HOW_TO_PLAY
        {
            get { return _data["HOW_TO_PLAY"]; }
        }

        public string TAP_TO_JOIN
        {
            get { return _data["TAP_TO_JOIN"]; }
        }

        public string ALREADY_JOIN
        {
            get { return _data["ALREADY_JOIN"]; }
        }

        public string GAME_START
        {
            get { return _data["GAME_START"]; }
        }

        public string CARD_DECK_TITLE
        {
            get { return _data["CARD_DECK_TITLE"]; }
        }

        public string CARD_STOCK_TITLE
        {
            get { return _data["CARD_STOCK_TITLE"]; }
        }

        public string YOUR_TURN
        {
            get { return _data["YOUR_TURN"]; }
        }

        public string IS_NEW_CARD
        {
            get { return _data["IS_NEW_CARD"]; }
        }

        public string SET_CARD_NAME
        {
            get { return _data["SET_CARD_NAME"]; }
        }

        public string ALREADY_REMEMBERED_CARD_NAME
        {
            get { return _data["ALREADY_REMEMBERED_CARD_NAME"]; }
        }

        public string I_CORRECT_CARD_NAME
        {
            get { return _data["I_CORRECT_CARD_NAME"]; }
        }

        public string GAME_RESULT
        {
            get { return _data["GAME_RESULT"]; }
        }

        public string PLAY_AGAIN
        {
            get { return _data["PLAY_AGAIN"]; }
        }

        public string EXIT
        {
            get { return _data["EXIT"]; }
        }

        public string IS_BACK_TO_INDEX
        {
            get { return _data["IS_BACK_TO_INDEX"]; }
        }

        public string BACK_TO_INDEX_OK
        {
            get { return _data["BACK_TO_INDEX_OK"]; }
        }

        public string BACK_TO_INDEX_CANCEL
        {
            get { return _data["BACK_TO_INDEX_CANCEL"]; }
        }



        /// <summary>
        /// The tutorial getters follow the same rule: adding a text means adding both a property
        /// here and the matching key to the loaded language data.
        /// </summary>
        public string TUTORIAL_PEOPLE_OPEN_CARD_BY_ORDER
        {
            get { return _data["TUTORIAL_PEOPLE_OPEN_CARD_BY_ORDER"]; }
        }

        public string TUTORIAL_SET_CARD_NAME
        {
            get { return _data["TUTORIAL_SET_CARD_NAME"]; }
        }

        public string TUTORIAL_GET_SCORE
        {
            get { return _data["TUTORIAL_GET_SCORE"]; }
        }

        public string TUTORIAL_GAME_RESULT
        {
            get { return _data["TUTORIAL_GAME_RESULT"]; }
        }

        public string TUTORIAL_HOW_TO_PLAY
        {
            get { return _data["TUTORIAL_HOW_TO_PLAY"]; }
        }

        public string TUTORIAL_ICE_MAN
        {
            get { return _data["TUTORIAL_ICE_MAN"]; }
        }

        public string TUTORIAL_SAY_ICE_MAN
        {
            get { return _data["TUTORIAL_SAY_ICE_MAN"]; }
        }

        public string TUTORIAL_WHAT_IS_THIS
        {
            get { return _data["TUTORIAL_WHAT_IS_THIS"]; }
        }

        public string TUTORIAL_CORRECT
        {
            get { return _data["TUTORIAL_CORRECT"]; }
        }

        /// <summary>
        /// Keys must match the property names letter for letter, e.g. COMMENT_IS_OPNION reads the
        /// entry stored under "COMMENT_IS_OPNION"; any other spelling in the data makes the getter
        /// throw.
        /// </summary>
        public string COMMENT_IS_FUN
        {
            get { return _data["COMMENT_IS_FUN"]; }
        }

        public string COMMENT_IS_COMMENT
        {
            get { return _data["COMMENT_IS_COMMENT"]; }
        }

        public string COMMENT_IS_OPNION
        {
            get { return _data["COMMENT_IS_OPNION"]; }
        }

        public string COMMENT_GOOD
        {
            get { return _data["COMMENT_GOOD"]; }
        }

        public string COMMENT_NORMAL
        {
            get { return _data["COMMENT_NORMAL"]; }
        }

        public string COMMENT_BAD
        {
            get { return _data["COMMENT_BAD"]; }
        }

        public string COMMENT_WRITE_COMMENT
        {
            get { return _data["COMMENT_WRITE_COMMENT"]; }
        }

        public string COMMENT_WRITE_OPNION
        {
            get { return _data["COMMENT_WRITE_OPNION"]; }
        }

        public string COMMENT_NOT_WRITE
        {
            get { return _data["COMMENT_NOT_WRITE"]; }
        }

        public string COMMENT_CLOSE_RETANGLE_AD
        {
            get { return _data["COMMENT_CLOSE_RETANGLE_AD"]; }
        }

        public string COMMENT_REMOVE_AD_TIP
        {
            get { return _data["COMMENT_REMOVE_AD_TIP"]; }
        }

        public string COMMENT_REMOVE_AD_TIP_OK
        {
            get { return _data["COMMENT_REMOVE_AD_TIP_OK"]; }
        }

        /// <summary>
        /// The lookup uses "COMMENT_REMOVE_AD_TIP_Cancel" exactly as written, so data keyed in
        /// another letter case matches only if the loader's dictionary compares keys
        /// case-insensitively.
        /// </summary>
        public string COMMENT_REMOVE_AD_TIP_Cancel
        {
            get { return _data["COMMENT_REMOVE_AD_TIP_Cancel"]; }
        }

        
    }
}
