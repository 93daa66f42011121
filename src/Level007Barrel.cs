/*
 * Barrel that breaks when it is clicked with the required item selected: the click consumes the
 * item, flags BarrelBroken and starts the Break animation. ChangeView is a separate public step
 * that swaps in the broken sprite, reveals the lever and plays the breaking sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level007Barrel : MonoBehaviour, IPointerClickHandler {

	public Sprite brokenSprite;
	public Entity requiredEntity;
	public GameObject lever;
	private GameManager gameManager;
	public AudioClip breakBarrelSound;
	private AudioManager audioManager;
	public HelpBehaviour help;

	private void Start() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void ChangeView() {
		this.GetComponent<SpriteRenderer>().sprite = this.brokenSprite;
		lever.SetActive(true);
		audioManager.PlaySound(this.breakBarrelSound);
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
			this.GetComponent<Animator>().SetTrigger("Break");
			selectedCell.Clean();
			this.help.SetValue("BarrelBroken", true);
		}
	}
}
