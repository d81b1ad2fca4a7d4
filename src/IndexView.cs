/*
 * Sets the menu and tutorial labels to strings from MLManager._Instance.Texts. Start fills them
 * once, and calling RefreshView again reassigns every label from whatever Texts holds at that
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityMyMultiLanguage;

public class IndexView : MonoBehaviour {

	public Text _textRestore;
    public Text _textNoAds;
    public Text _textPlay;
    public Text _textHowToPlay;

    //教學內容
    public Text _textTutorialPeopleOpenCard;
    public Text _textTutorialSerCardName;
    public Text _textTutorialGetScore;
    public Text _textTutorailGameResult;

    public Text _textTutorialTitleHowToPlay;

    public Text _textTutorialIceMan;
    public Text _textTutorialSayIceMan;
    public Text _textTutorialWhatIsThis;
    public Text _textTutorialCorrect;

	private void Start () 
	{
		RefreshView ();
	}

	public void RefreshView () 
	{

		// Text Standard
		MLManager mLManager = MLManager._Instance;

		// Every Text field must be assigned in the inspector; a missing one throws here and leaves
		// the labels after it unchanged.
		_textRestore.text = mLManager.Texts.RESTORE_PURCHASE;
		_textNoAds.text = mLManager.Texts.INDEX_REMOVE_AD;
		_textPlay.text = mLManager.Texts.PLAY;
		_textHowToPlay.text = mLManager.Texts.HOW_TO_PLAY;

        //教學內容

        _textTutorialPeopleOpenCard.text = mLManager.Texts.TUTORIAL_PEOPLE_OPEN_CARD_BY_ORDER;
        _textTutorialSerCardName.text = mLManager.Texts.TUTORIAL_SET_CARD_NAME;
        _textTutorialGetScore.text = mLManager.Texts.TUTORIAL_GET_SCORE;
        _textTutorailGameResult.text = mLManager.Texts.TUTORIAL_GAME_RESULT;
        _textTutorialTitleHowToPlay.text = mLManager.Texts.TUTORIAL_HOW_TO_PLAY;

        _textTutorialIceMan.text = mLManager.Texts.TUTORIAL_ICE_MAN;
        _textTutorialSayIceMan.text = mLManager.Texts.TUTORIAL_SAY_ICE_MAN;
        _textTutorialWhatIsThis.text = mLManager.Texts.TUTORIAL_WHAT_IS_THIS;
        _textTutorialCorrect.text = mLManager.Texts.TUTORIAL_CORRECT;
    }
}
