using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Light switch that works only after night has begun. Each click plays a sound and uses the
/// controller's flag to show whichever of the night and deep-night objects was hidden, then flips
/// that flag so the next click swaps them back.
/// </summary>
public class Level008Switcher : MonoBehaviour, IPointerClickHandler {

	public GameObject night;
	public GameObject deepNight;
	public Level008Controller controller;

	private AudioManager audioManager;
	public AudioClip switchSound;

	private void Start() {
		this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		if(controller.IsNightOn()) {
			this.audioManager.PlaySound(this.switchSound);
			if(controller.IsDeepNight()) {
				this.night.SetActive(true);
				this.deepNight.SetActive(false);
			} else {
				this.night.SetActive(false);
				this.deepNight.SetActive(true);
			}
			controller.ToggleDeepNight();
		}
	}
}
