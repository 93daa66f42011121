/*
 * Clicking the clock switches the level to night once: it sets the controller's night flag,
 * triggers the Night animation and plays a sound; later clicks do nothing while the flag stays
 * set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level008Clock : MonoBehaviour, IPointerClickHandler {

	public Animator animator;
	public Level008Controller controller;

	private AudioManager audioManager;
	public AudioClip timeSound;

	private void Start() {
		this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		if(!controller.IsNightOn()) {
			controller.SetNightOn();
			this.animator.SetTrigger("Night");
			this.audioManager.PlaySound(this.timeSound);
		}
	}
}
