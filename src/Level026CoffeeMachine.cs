/*
 * Accepts one inventory item: with the required entity selected, a click plays the coin insert
 * animation and empties the cell. After a 2 second delay the coffee drops to local y 0.212 with an
 * elastic ease over one second. When that tween ends, OnCoffeePlaced enables the coffee's Entity
 * component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level026CoffeeMachine : MonoBehaviour, IPointerClickHandler {

    public GameObject coffee;
    public Entity requiredEntity;
    private GameManager gameManager;

    public AudioClip makeCoffeeSound;
    private AudioManager audioManager;

    private System.Action onCoffeePlaced;

    public Animator coinsAnimator;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();

        onCoffeePlaced = OnCoffeePlaced;
    }

    private void OnCoffeePlaced() {
        // The coffee's Entity component is enabled only after the drop finishes, not when the
        // coins go in.
        coffee.GetComponent<Entity>().enabled = true;
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            coinsAnimator.SetTrigger("Insert");
            LeanTween.moveLocalY(
                  coffee, 0.212f, 1)
                .setEase(LeanTweenType.easeOutElastic)
                .setDelay(2)
                .setOnComplete(onCoffeePlaced);
            selectedCell.Clean();
            audioManager.PlaySound(makeCoffeeSound, 2f);
        }
    }

}
