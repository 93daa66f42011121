/*
 * Tracks the two screws of one lock. When RemoveScrew brings the count to zero, the lock falls two
 * units and fades out over a second and a shatter sound plays. If targetEntity is set, it is
 * shown, faded in and dropped into place.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level039Lock : MonoBehaviour
{
    private int screwsLeft;
    public GameObject targetEntity;

    private System.Action onLockRemoved;
    public Level039Controller controller;

    public AudioClip shatterSound;

    private void Start()
    {
        screwsLeft = 2;
        // The delegate is stored once here and passed to the fall tween as its completion
        // callback.
        onLockRemoved = OnLockRemoved;
    }

    private void OnLockRemoved()
    {
        controller.RemoveLock();
    }

    public void RemoveScrew()
    {
        screwsLeft--;

        if (screwsLeft == 0)
        {
            // The lock counts as removed only when this fall finishes.
            LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y - 2, 1f).setEase(LeanTweenType.easeInExpo).setOnComplete(onLockRemoved);
            LeanTween.alpha(gameObject, 0f, 1f).setEase(LeanTweenType.easeInExpo);
                
            AudioManager.Instance.PlaySound(shatterSound);
            
            if (targetEntity != null)
            {
                targetEntity.SetActive(true);
                LeanTween.alpha(targetEntity, 1f, 0.5f);
                // Unlike the lock's fall, which is relative to its own y, this moves the entity to
                // the fixed local y of -1.24.
                LeanTween.moveLocalY(targetEntity, -1.24f, 0.5f).setEase(LeanTweenType.easeInExpo);
            }
        }
    }
}
