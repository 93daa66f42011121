using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Floor button that turns on the first time any 2D collider enters its trigger and then stays on:
/// it swaps to the green sprite, asks the level controller to check the level, and plays a switch
/// sound.
/// </summary>
public class Level010Button : MonoBehaviour {

  public Sprite greenButtonDrawable;
  public Level010Controller controller;
  private bool isOn;

  private AudioManager audioManager;
  public AudioClip switchSound;

  // Use this for initialization
  void Start () {
    this.isOn = false;
    this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
  }

  public bool IsOn() {
    return this.isOn;
  }

  private void OnTriggerEnter2D(Collider2D collider) {
    if (!this.isOn) {
      this.isOn = true;
      GetComponent<SpriteRenderer>().sprite = greenButtonDrawable;
      this.controller.CheckLevel();
      this.audioManager.PlaySound(this.switchSound);
    }
  }

}
