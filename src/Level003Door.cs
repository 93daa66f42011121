/*
 * Opens one side of a double door when it is clicked with the required item selected. The side is
 * chosen by the GameObject's name, and any name other than DoorLeft counts as the right side. The
 * collider is then turned off so the door responds only once, and the selected item stays in the
 * inventory.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level003Door : MonoBehaviour, IPointerClickHandler {

	public Entity requiredEntity;
	public Animator animator;
	private GameManager gameManager;
	public HelpBehaviour help;

	private void Start () {
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
			this.gameObject.GetComponent<Collider2D>().enabled = false;
			if(this.gameObject.name.Equals("DoorLeft")) {
				animator.SetTrigger("OpenLeftDoor");
				this.help.SetValue("LeftSideOpened", true);
			} else {
				animator.SetTrigger("OpenRightDoor");
				this.help.SetValue("RightSideOpened", true);
			}
		}
	}
}
