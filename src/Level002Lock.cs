/*
 * Removes a lock when it is clicked while the selected inventory cell holds the required entity:
 * it triggers RemoveLock on the level controller's animator, empties that cell so the item is used
 * up, and flags LockRemoved. Clicks with nothing or another item selected do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level002Lock : MonoBehaviour, IPointerClickHandler {

	public Entity requiredEntity;
	public LevelController levelController;
	private GameManager gameManager;
	public HelpBehaviour help;

	private void Start () {
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = this.gameManager.GetInventoryController().FindSelectedCell();
		if(selectedCell != null && selectedCell.GetEntity().Equals(this.requiredEntity)) {
			levelController.GetComponent<Animator>().SetTrigger("RemoveLock");
			selectedCell.Clean();
			this.help.SetValue("LockRemoved", true);
		}
	}
}
