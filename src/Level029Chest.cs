/*
 * Clicking the chest with any of the four weights selected plays that weight's "Move" trigger,
 * cleans it from the inventory and counts it. At four weights, a one-second timer starts in
 * Update. When it times out, the chest drops to local y -12, the door's MagicHole is enabled, the
 * door sprite swaps to the broken one, particles show and the break sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level029Chest : MonoBehaviour, IPointerClickHandler
{

    public Entity weigh01;
    public Entity weigh02;
    public Entity weigh03;
    public Entity weigh04;

    public Animator weigh01Animator;
    public Animator weigh02Animator;
    public Animator weigh03Animator;
    public Animator weigh04Animator;

    private GameManager gameManager;
    private AudioManager audioManager;
    /// <summary>
    /// Counts accepted clicks; the fourth one starts the timer.
    /// </summary>
    private int weightsPlaced;

    public AudioClip breakSound;

    public SpriteRenderer door;
    public Sprite doorBrokenDrawable;

    private bool timerOn;
    private float timer;

    public GameObject particlesEffect;

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        weightsPlaced = 0;

        timer = 0;
        timerOn = false;
    }

    private void OnTimeOut()
    {
        // Clearing the flag stops Update from calling this again, since timer is never reset.
        timerOn = false;
        LeanTween.moveLocalY(gameObject, -12, 1f).setEase(LeanTweenType.easeInCubic);
        door.gameObject.GetComponent<MagicHole>().enabled = true;
        door.sprite = doorBrokenDrawable;
        particlesEffect.SetActive(true);

        audioManager.PlaySound(breakSound);
    }

    private void Update()
    {
        if(timerOn)
        {
            timer += Time.deltaTime;

            // Runs one second after the fourth weight, e.g. after about 60 frames at 60 fps.
            if(timer >= 1)
            {
                OnTimeOut();
            }
        }
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController().FindSelectedCell();

        if (cell != null)
        {
            // Only weight items pass this test, so one of the branches below always sets the
            // animator before SetTrigger.
            if(cell.GetEntity().Equals(weigh01) ||
                cell.GetEntity().Equals(weigh02) ||
                cell.GetEntity().Equals(weigh03) ||
                cell.GetEntity().Equals(weigh04))
            {
                Animator animator = null;

                if(cell.GetEntity().Equals(weigh01))
                {
                    animator = weigh01Animator;
                }
                else if(cell.GetEntity().Equals(weigh02))
                {
                    animator = weigh02Animator;
                }
                else if (cell.GetEntity().Equals(weigh03))
                {
                    animator = weigh03Animator;
                }
                else if (cell.GetEntity().Equals(weigh04))
                {
                    animator = weigh04Animator;
                }

                animator.SetTrigger("Move");

                cell.Clean();
                weightsPlaced++;

                if(weightsPlaced >= 4)
                {
                    timerOn = true;
                }
            }
        }
    }

    #endregion

}
