/*
 * Binds a Toggle to either the sound setting or the music setting. Awake sets isOn from the
 * AUDIO_SOUND_STATE or AUDIO_MUSIC_STATE PlayerPrefs key. UpdateState then shows stateOn or
 * stateOff, passes the state to GameManager and calls UpdateAudio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Switcher : MonoBehaviour {
	
	public GameObject stateOn;
	public GameObject stateOff;
	public bool soundControl;
	Toggle toggle;
	GameManager gameManager;
	
	void Awake () {
		if(this.toggle == null){
			this.toggle = this.gameObject.GetComponent<Toggle>();
		}
		if(this.gameManager == null){
			this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		if(this.soundControl){
			// This read has no explicit default, so a missing key is compared as 0 against
			// GameManager.AUDIO_STATE_ON.
			if(PlayerPrefs.GetInt("AUDIO_SOUND_STATE").Equals(GameManager.AUDIO_STATE_ON)){
				this.toggle.isOn = true;
			}else{
				this.toggle.isOn = false;
			}
		}else{
			if(PlayerPrefs.GetInt("AUDIO_MUSIC_STATE").Equals(GameManager.AUDIO_STATE_ON)){
				this.toggle.isOn = true;
			}else{
				this.toggle.isOn = false;
			}
		}
		
		// UpdateState also runs on load, so reading the setting writes it back through SetSound or
		// SetMusic and then UpdateAudio.
		this.UpdateState();
	}
	
	public void UpdateState () {
		if(this.toggle.isOn){
			this.stateOn.SetActive(true);
			this.stateOff.SetActive(false);
			if(this.soundControl){
				this.gameManager.SetSound(GameManager.AUDIO_STATE_ON);
			}else{
				this.gameManager.SetMusic(GameManager.AUDIO_STATE_ON);
			}
		}else{
			this.stateOn.SetActive(false);
			this.stateOff.SetActive(true);
			if(this.soundControl){
				this.gameManager.SetSound(GameManager.AUDIO_STATE_OFF);
			}else{
				this.gameManager.SetMusic(GameManager.AUDIO_STATE_OFF);
			}
		}
		this.gameManager.UpdateAudio();
	}
}
