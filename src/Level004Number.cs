using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows one digit as lit or unlit by swapping between two sprites, with a flag kept in step so
/// IsActive reports the last state set.
/// </summary>
public class Level004Number : MonoBehaviour {

	public Sprite activeDrawable;
	public Sprite inactiveDrawable;
	private bool active;

	public bool IsActive() {
		return this.active;
	}

	public void SetActive(bool state) {
		if(state) {
			this.GetComponent<SpriteRenderer>().sprite = this.activeDrawable;
			this.active = true;
		} else {
			this.GetComponent<SpriteRenderer>().sprite = this.inactiveDrawable;
			this.active = false;
		}
	}
}
