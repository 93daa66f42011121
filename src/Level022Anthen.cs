/*
 * Lets the player drag the antenna freely to search for signals. Each symbol point lights its
 * matching symbol and raises the signal volume as the antenna nears it. Releasing the antenna
 * locks the level controller while the antenna tweens back to where the drag began, then unlocks
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level022Anthen : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

    public LevelController controller;
    /// <summary>
    /// Paired by index with symbols, so symbols needs at least as many entries as symbolPoints.
    /// </summary>
    public Transform[] symbolPoints;
    public SpriteRenderer[] symbols;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    private AudioManager audioManager;
    public AudioSource signalSound;

    private System.Action onAnthenReturned;

    // Use this for initialization
    void Start() {
        targetPosition = new Vector3();
        audioManager = FindObjectOfType<AudioManager>();

        onAnthenReturned = OnAnthenReturned;
    }

    private void OnAnthenReturned() {
        controller.Unlock();
    }

    public void OnBeginDrag(PointerEventData eventData) {
        // The touch point and the start position are kept so that OnDrag moves the antenna by the
        // pointer's offset rather than snapping its centre to the pointer.
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
        if (AudioManager.Instance.GetSoundEnabled()) {
            signalSound.mute = false;
        } else {
            signalSound.mute = true;
        }
    }

    public void OnDrag(PointerEventData eventData) {
        // Volume is reset to zero first, so silence remains unless a symbol point is in range this
        // frame.
        signalSound.volume = 0;
        targetPosition.Set(
              initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x)
            , initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y)
            , initialPosition.z);
        transform.position = targetPosition;

        for(int n = 0; n < symbolPoints.Length; n++) {
            Transform symbolPoint = symbolPoints[n];
            if (Vector2.Distance(symbolPoint.position, transform.position) < 0.2f) {
                // Within 0.2 units brightness and volume rise linearly, e.g. a distance of 0.05
                // gives 1 - 0.05/0.2 = 0.75. If two points are in range, the later one in the
                // array sets the volume.
                float visibility = 1f - (Vector2.Distance(symbolPoint.position, transform.position) / 0.2f);
                symbols[n].color = new Color(1f, 1f, 1f, visibility);
                signalSound.volume = visibility;
            } else {
                symbols[n].color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
        signalSound.volume = 0;
        // The controller stays locked until the 0.3 second return tween completes and
        // OnAnthenReturned unlocks it.
        LeanTween.move(gameObject, initialPosition, 0.3f).setOnComplete(onAnthenReturned);
        controller.Lock();
    }

}
