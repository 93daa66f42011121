/*
 * A hole plays one of two roles. A surface hole opens on its first click by fading in the open
 * door, and on later clicks moves the room to local Y 6 to go down. An underground hole moves the
 * room back to the origin. Each step fires its optional callback when its tween completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MagicHole : MonoBehaviour, IPointerClickHandler
{
    public bool undergroundHole;
    public bool holeOpened;
    public GameObject openedDoor;
    public GameObject room;
    public AudioClip doorOpenSound;
    private Vector3 insidePosition, outsidePosition;
    private AudioManager audioManager;

    public System.Action onOpened, onGoDown, onGoUp;

    // Start is called before the first frame update
    void Start()
    {
        insidePosition = new Vector3(0, 0, 0);
        outsidePosition = new Vector3(0, 6f, 0);
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!undergroundHole)
        {
            if (!holeOpened)
            {
                holeOpened = true;
                LeanTween.alpha(gameObject, 0f, 0.5f);
                // The lambda reads the callback when the fade finishes, so a handler assigned
                // after the click still runs.
                LeanTween.alpha(openedDoor, 1f, 0.5f).setOnComplete(() =>
                {
                    if (onOpened != null) onOpened();
                });
                audioManager.PlaySound(doorOpenSound);
            }
            else
            {
                LeanTween.moveLocal(room, outsidePosition, 1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
                {
                    if (onGoDown != null) onGoDown();
                });
            }
        }
        else
        {
            LeanTween.moveLocal(room, insidePosition, 1f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(() =>
            {
                if (onGoUp != null) onGoUp();
            });
        }
    } 
}
