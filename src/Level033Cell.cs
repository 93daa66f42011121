/*
 * One card of a memory game. A click flips it face up only while the board is unlocked. A flip is
 * two 0.2-second tweens on x scale, with the icon toggled at the midpoint. Each flip locks the
 * board through the Level033MiniController; a card that lands face up is reported to OpenCell,
 * which fixes the pair or flips both back. A fixed card runs a shake tween and, when it ends, asks
 * the controller to check for a solved board.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level033Cell : MonoBehaviour, IPointerClickHandler
{
    public GameObject icon;
    public Level033MiniController controller;
    /// <summary>
    /// True while the icon is showing.
    /// </summary>
    private bool faceSide = false;
    private bool cellFixed = false;

    private System.Action onMiddleState;
    private System.Action onFlipped;
    private System.Action onFixed;

    private void Start()
    {
        onFixed = new System.Action(OnFixed);
        onMiddleState = new System.Action(OnMiddleState);
        onFlipped = new System.Action(OnFlipped);

        faceSide = false;
        cellFixed = false;
    }

    public Sprite GetIconSprite()
    {
        return icon.GetComponent<SpriteRenderer>().sprite;
    }

    public void OnFixed()
    {
        controller.CheckCombination();
    }

    public void Fix()
    {
        cellFixed = true;
        controller.Unlock();
        LeanTween.scale(icon, new Vector3(0.5f, 0.5f, 1), 0.5f).setEase(LeanTweenType.easeShake).setOnComplete(onFixed);
    }

    public bool IsFixed()
    {
        return cellFixed;
    }

    public void Flip(float delay)
    {
        if (!cellFixed)
        {
            AudioManager.Instance.PlaySound(controller.openCellSound);

            controller.Lock();
            // The delay keeps a mismatched pair visible for 0.2 seconds before it turns back.
            LeanTween.scaleX(gameObject, 0f, 0.2f).setOnComplete(onMiddleState).setDelay(delay);
        }
    }

    private void OnMiddleState()
    {
        // The side flips while the card is edge-on at x scale 0, so the swap is not seen.
        faceSide ^= true;
        icon.SetActive(faceSide);
        LeanTween.scaleX(gameObject, 1f, 0.2f).setOnComplete(onFlipped);
    }

    private void OnFlipped()
    {
        // Only a card that ends face-up is reported, so flipping a mismatch back does not start a
        // new pair. A reported card is unlocked by OpenCell; a flipped-back one unlocks here.
        if (faceSide)
        {
            controller.OpenCell(this);
        }
        else
        {
            controller.Unlock();
        }
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        // Face-up cards ignore clicks, so the same card cannot be picked twice.
        if (!controller.IsLocked() && !faceSide)
        {
            Flip(0);
        }
    }

    #endregion
}
