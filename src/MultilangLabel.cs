/*
 * Sets the sibling Text to the localized value of translationKey at Start and registers itself
 * with GameManager. OnLanguageChanged rewrites the Text from translationKey each time it runs.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class MultilangLabel : MonoBehaviour {

	LanguageManager languageManager;
	public string translationKey;
	
	// Use this for initialization
	void Start () {
		this.languageManager = LanguageManager.Instance;
		GameManager.Instance.RegisterMultilanguageLabel(this);
		this.OnLanguageChanged();
	}
	
	public void OnLanguageChanged () {
		this.gameObject.GetComponent<Text>().text = this.languageManager.GetTextValue(this.translationKey);
	}
}
