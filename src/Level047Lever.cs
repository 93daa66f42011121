/*
 * The lever answers clicks only after the pump stand sets activated; each push animates it and
 * plays its sounds. MoveWater lowers the water in two stages and opens the room once the second
 * stage ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level047Lever : MonoBehaviour, IPointerClickHandler
{
    public bool activated;
    public GameObject water;
    private int level;
    private System.Action onWaterHidden;
    public LevelController controller;
    public AudioClip waterSound, moveSound;

    void Start()
    {
        level = 0;
        onWaterHidden = OnWaterHidden;
    }

    private void OnWaterHidden()
    {
        controller.OpenRoom();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (activated)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Push");
            AudioManager.Instance.PlaySound(moveSound);
            AudioManager.Instance.PlaySound(waterSound, 0.3f);
        }
    }

    private void MoveWater()
    {
        // level counts finished stages: at 0 the water drops to local Y -4.3 and the count rises;
        // at 1 it drops to -5.3, the component disables itself, which also stops clicks, and the
        // room opens when that tween completes.
        if (level == 0)
        {
            LeanTween.moveLocalY(water, -4.3f, 1f).setEase(LeanTweenType.easeInOutExpo);
            level++;
        }
        else if (level == 1)
        {
            LeanTween.moveLocalY(water, -5.3f, 1f).setEase(LeanTweenType.easeInOutExpo).setOnComplete(onWaterHidden);
            enabled = false;
        }
    }
}
