/*
 * Fills four Text fields with localized strings from the MLManager singleton's current text set
 * when the scene starts.
 */
using UnityEngine;
using UnityMyMultiLanguage;
using UnityEngine.UI;

public class MLDemoMain : MonoBehaviour {

    public Text _test1;
    public Text _test2;
    public Text _test3;
	public Text _test4;

    void Start () {
		MLTexts mlTexts = MLManager._Instance.Texts;
		_test1.text = mlTexts.RESTORE_PURCHASE;
		_test2.text = mlTexts.INDEX_REMOVE_AD;
		_test3.text = mlTexts.GAME_REMOVE_AD;
		_test4.text = mlTexts.PLAY;
    }
}
