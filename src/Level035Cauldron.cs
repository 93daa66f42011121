using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// MakeKey starts a six-second brew in Update. When the brew ends, the blue water fades out, the
/// green fades in, smoke and the key appear, and keyReady is set. While keyReady is set, a click
/// extracts the key through the spoon animator once and plays the success sound. Otherwise, a click
/// with the torch selected lights the fire, cleans the torch from the inventory and plays the fire
/// sound at 1.4.
/// </summary>
public class Level035Cauldron : MonoBehaviour, IPointerClickHandler
{

    public Transform roomTransform;

    public Entity torchEntity;
    public Animator torchViewAnimator;
    public Animator spoonViewAnimator;

    public GameObject smoke;
    public GameObject blueWater;
    public GameObject greenWater;
    public GameObject key;

    private float makingTimer;
    private bool makingKey;
    private bool keyReady;

    public AudioClip fireSound;
    public AudioClip successSound;

    private void Start()
    {
        makingTimer = 0;
        makingKey = false;
        keyReady = false;
    }

    private void Update()
    {
        if(makingKey)
        {
            makingTimer += Time.deltaTime;

            // Requires strictly more than 6 seconds. Clearing makingKey below makes this block run
            // only once.
            if(makingTimer > 6)
            {
                LeanTween.alpha(blueWater, 0f, 1f);
                LeanTween.alpha(greenWater, 1f, 1f);

                smoke.SetActive(true);

                makingKey = false;
                keyReady = true;
                key.SetActive(true);
            }
        }
    }

    public void MakeKey()
    {
        makingKey = true;
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        // Checked first, so while the key is ready a click never uses the selected item.
        if(keyReady)
        {
            keyReady = false;
            spoonViewAnimator.SetTrigger("ExctractKey");

            AudioManager.Instance.PlaySound(successSound);
        }
        else 
        {
            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

            if (cell != null)
            {
                if (cell.GetEntity().Equals(torchEntity))
                {
                    torchViewAnimator.SetTrigger("Fire");
                    cell.Clean();

                    AudioManager.Instance.PlaySound(fireSound, 1.4f);
                }
            }
        }
    }

    #endregion
}
