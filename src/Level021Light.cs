/*
 * Lights the TNT by focusing light through a loupe that the player drags over a fixed point, then
 * blows the planks open. Pointer down shows the loupe at the pointer. Dragging moves it only if
 * the required entity was selected when the press began. The loupe's distance to the point sets
 * how bright the focused light is. Once the light is bright enough, the fuse burns for 3 seconds,
 * then OnFireComplete runs the explosion and OnExploded swaps the planks and opens the room.
 * Pointer up hides the loupe and clears the selection flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level021Light : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler, IEndDragHandler {

    public LevelController controller;
    public GameObject loupeView;
    public GameObject tntViewFire;
    public GameObject explosion;
    public GameObject tntView;
    public GameObject planks01;
    public GameObject planks02;
    public GameObject brokenPlanks01;
    public GameObject brokenPlanks02;
    public GameObject house;
    public SpriteRenderer focusedLight;
    public Transform requiredPoint;
    public Entity targetEntity;
    private GameManager gameManager;
    /// <summary>
    /// Only its z is used, so the loupe keeps its original depth while x and y follow the pointer.
    /// </summary>
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    private AudioManager audioManager;
    public AudioClip explodeSound;
    public AudioClip fireSound;

    /// <summary>
    /// Set on pointer down only when the selected inventory entity matches targetEntity; without it
    /// OnDrag ignores movement.
    /// </summary>
    private bool loupeSelected;
    private System.Action onFireComplete;
    private System.Action onExploded;

    // Use this for initialization
    void Start () {
        targetPosition = new Vector3();

        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();

        initialPosition = loupeView.transform.position;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        loupeSelected = false;

        // Stored as delegates once so the LeanTween completion callbacks reuse the same instances.
        onFireComplete = OnFireComplete;
        onExploded = OnExploded;
    }

    private void OnFireComplete() {
        // The explosion grows to scale 3 in 0.2 s, shrinks to 0 over 0.1 s starting at 0.2 s, and
        // fades from 0.3 s; OnExploded fires when the growth ends.
        explosion.SetActive(true);
        explosion.GetComponent<Animator>().SetTrigger("Blowup");
        tntView.SetActive(false);
        LeanTween.scale(explosion, new Vector3(3f, 3f, 1), 0.2f).setOnComplete(onExploded);
        LeanTween.scale(explosion, new Vector3(0, 0, 1), 0.1f).setDelay(0.2f);
        LeanTween.alpha(explosion, 0, 0.2f).setDelay(0.3f);
        audioManager.PlaySound(explodeSound);
    }

    private void OnExploded() {
        // Shifting the house 0.2 to the right and easing it back to 0 with an elastic curve makes
        // it shake.
        house.transform.localPosition = new Vector3(0.2f, 0, -0.05f);
        LeanTween.moveLocalX(house, 0, 1f).setEase(LeanTweenType.easeOutElastic);
        planks01.SetActive(false);
        planks02.SetActive(false);
        brokenPlanks01.SetActive(true);
        brokenPlanks02.SetActive(true);
        controller.OpenRoom();
    }

    public void OnPointerDown(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(targetEntity)) {
            loupeSelected = true;
        }
        // The loupe appears at the pointer even without the right item, but only follows a drag
        // when loupeSelected is set.
        loupeView.SetActive(true);
        targetPosition.Set(
              Camera.main.ScreenToWorldPoint(eventData.position).x
            , Camera.main.ScreenToWorldPoint(eventData.position).y
            , initialPosition.z);
        loupeView.transform.position = targetPosition;
    }

    public void OnBeginDrag(PointerEventData eventData) {
    }

    public void OnDrag(PointerEventData eventData) {
        if (loupeSelected) {
            targetPosition.Set(
                  Camera.main.ScreenToWorldPoint(eventData.position).x
                , Camera.main.ScreenToWorldPoint(eventData.position).y
                , initialPosition.z);
            loupeView.transform.position = targetPosition;

            if (Vector2.Distance(requiredPoint.position, loupeView.transform.position) < 0.3f) {
                // Brightness falls off linearly within 0.3 units, e.g. a distance of 0.15 gives 1
                // - 0.15/0.3 = 0.5.
                float visibility = 1f - (Vector2.Distance(requiredPoint.position, loupeView.transform.position) / 0.3f);
                focusedLight.color = new Color(1f, 1f, 1f, visibility);

                // A visibility of 0.9 or more means the loupe is within 0.03 units of the point.
                if (visibility >= 0.9f) {
                    tntViewFire.SetActive(true);
                    // Disabling the collider and clearing the flag stop any further pointer
                    // handling, so ignition happens once.
                    gameObject.GetComponent<Collider2D>().enabled = false;
                    loupeSelected = false;
                    loupeView.SetActive(false);
                    // With the loupe hidden, this 3 second alpha tween works as the fuse delay
                    // before OnFireComplete runs.
                    LeanTween.alpha(loupeView, 1f, 3f).setOnComplete(onFireComplete);
                    audioManager.PlaySound(fireSound);
                }
            } else {
                // Outside the 0.3 radius the focused light is fully transparent.
                focusedLight.color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
    }

    public void OnPointerUp(PointerEventData eventData) {
        loupeSelected = false;
        loupeView.SetActive(false);
    }
}
