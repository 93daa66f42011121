/*
 * Lets the droid be dragged freely in x and y while its collider is enabled. Touching the
 * greenLight object solves the level: the droid pops from double size back to normal, stops
 * reacting, the elevator collider turns on, the room opens and every dron's ray is switched off.
 * Touching anything else disables the collider and plays an error sound. The droid then moves back
 * to its starting point over a second, and the collider comes back when that move completes.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level042Droid : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler
{
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private Vector3 respawnPosition;
    private Collider2D collider;
    private System.Action onPositionRespawned;

    public GameObject greenLight;
    public Collider2D elevatorCollider;
    public LevelController levelController;

    public Level042Dron[] drons;

    public AudioClip errorSound;
    public AudioClip successSound;
    public AudioClip dragSound;

    void Start()
    {
        targetPosition = new Vector3();

        // The start position is stored once, and every failed touch returns here.
        respawnPosition = gameObject.transform.position;
        collider = gameObject.GetComponent<Collider2D>();
        onPositionRespawned = OnPositionRespawned;
    }

    private void OnPositionRespawned()
    {
        collider.enabled = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(dragSound);
        
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // While the collider is off, during the return move or after success, drag input is
        // ignored.
        if (collider.enabled)
        {
            // The offset is the pointer's world-space movement since OnBeginDrag, added to where
            // the droid was then.
            targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);
            transform.position = targetPosition;
        }
    }

    private void OnTriggerEnter2D(Collider2D hitCollider)
    {
        if (hitCollider.gameObject.Equals(greenLight))
        {
            // Setting scale 2 and then tweening to 1 with elastic easing gives the pop.
            gameObject.transform.localScale = new Vector3(2f, 2f, 2f);
            LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 1f).setEase(LeanTweenType.easeOutElastic);

            // Turning the collider off keeps the droid from being dragged any further once solved.
            collider.enabled = false;
            elevatorCollider.enabled = true;

            levelController.OpenRoom();
            
            foreach (Level042Dron dron in drons)
            {
                dron.ray.SetActive(false);
            }
            
            AudioManager.Instance.PlaySound(successSound);
        }
        else
        {
            collider.enabled = false;
            
            AudioManager.Instance.PlaySound(errorSound);
            
            LeanTween.move(gameObject, respawnPosition, 1f).setOnComplete(onPositionRespawned);
        }
    }
}
