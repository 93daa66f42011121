/*
 * Using the required inventory item on the broken jug plays the cleaning animation on both the mop
 * and the jug, cleans the inventory cell and plays the clean sound twice with different arguments.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level12BrokenJugful : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public LevelController levelController;
    GameManager gameManager;
    public AudioClip cleanSound;
    private new AudioManager audioManager;
    public Animator mopAnimator, jugfulAnimator;
    // Start is called before the first frame update
    void Start()
    {
        // Both references come from the object named GameManager, which has to exist when Start
        // runs, or GetComponent is called on null.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(requiredEntity))
        {
            mopAnimator.SetTrigger("Clean");
            jugfulAnimator.SetTrigger("Clean");
            cell.Clean();
            audioManager.PlaySound(cleanSound, 0.5f);
            audioManager.PlaySound(cleanSound, 1.3f);
        }
    }
}
