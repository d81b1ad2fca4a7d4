using UnityEngine;
using UnityMyMultiLanguage;
using UnityEngine.UI;

public class MLDemoMain : MonoBehaviour {

    public Text _test1;
    public Text _test2;
    public Text _test3;
	public Text _test4;

    void Start () {
		// MLManager._Instance must already be set, or this throws NullReferenceException.
		MLTexts obj = MLManager._Instance.Texts;
		_test1.text = obj.RESTORE_PURCHASE;
		_test2.text = obj.INDEX_REMOVE_AD;
		_test3.text = obj.GAME_REMOVE_AD;
		_test4.text = obj.PLAY;
    }
}
