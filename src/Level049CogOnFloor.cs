/*
 * Once the box is open, clicking a floor cog flies it into the box and shrinks it. When the shrink
 * completes, the cog deactivates and adds itself to the box's count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level049CogOnFloor : MonoBehaviour, IPointerClickHandler
{
    public Level049Box box;
    private System.Action onCogsInserted;
    public AudioClip pushSound;


    void Start()
    {
        onCogsInserted = OnCogsInserted;
    }

    private void OnCogsInserted()
    {
        gameObject.SetActive(false);
        box.AddCog();
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        if (box.IsOpened())
        {
            AudioManager.Instance.PlaySound(pushSound);
            // The collider goes off first, so a second click cannot start the tweens again.
            gameObject.GetComponent<Collider2D>().enabled = false;
            Vector3 position = new Vector3(box.gameObject.transform.position.x, box.gameObject.transform.position.y, -1);
            LeanTween.move(gameObject, position, 1f).setEase(LeanTweenType.easeOutExpo);
            // The shrink starts after 0.5 seconds and ends at 0.9, before the one-second move
            // finishes.
            LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 0.4f).setDelay(0.5f).setOnComplete(onCogsInserted);
        }
    }
}
