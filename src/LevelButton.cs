/*
 * Level-select button that reads its level's state from PlayerPrefs each time it is enabled. It
 * then shows a big lock, or its number with or without a small lock. A click loads levelPrefab
 * through GameManager unless the level is closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour{
	
	public static int STATE_CLOSED = 0;
	public static int STATE_OPENED = 1;
	public static int STATE_COMPLETED = 2;
	
	public int id;
	public GameObject levelPrefab;
	public int state;
	public Text label;
	public GameObject bigLock;
	public GameObject smallLock;
	private GameManager gameManager;
	
	void Start () {
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
	}
	
	void OnEnable () {
		this.ReadState();
		this.UpdateButtonView();
	}
	
	public void ReadState () {
		// The id is padded to three digits, so id 7 reads "LEVEL007_STATE". A missing key reads as
		// STATE_CLOSED.
		this.state = PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE",this.id), LevelButton.STATE_CLOSED);
	}
	
	public void UpdateButtonView () {
		if(this.state.Equals(LevelButton.STATE_CLOSED)){
			this.bigLock.SetActive(true);
			this.smallLock.SetActive(false);
			this.label.gameObject.SetActive(false);
		}else{
			this.bigLock.SetActive(false);
			this.label.gameObject.SetActive(true);
			this.label.text = string.Format("{0:D3}",this.id);
			if(this.state.Equals(LevelButton.STATE_OPENED)){
				// Levels that are opened but not yet completed show the small lock beside their
				// number.
				this.smallLock.SetActive(true);
			}else{
				this.smallLock.SetActive(false);
			}
		}
	}
	
	public void OnClick () {	
		if(!this.state.Equals(LevelButton.STATE_CLOSED)){
			AudioManager.Instance.PlayTapSound();
			this.gameManager.LoadLevel(this.levelPrefab);
		}
	}
}
