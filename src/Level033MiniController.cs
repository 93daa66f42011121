using UnityEngine;

/// <summary>
/// Pairing logic for the memory board. It holds at most one unmatched open card, and the Lock flag
/// blocks clicks while cards animate.
/// </summary>
public class Level033MiniController : MonoBehaviour
{
    public Level033Cell[] cells;
    public LevelController levelController;

    private Level033Cell openedCell;

    private bool gameLocked = false;

    private System.Action onHidden;

    public AudioClip openCellSound;
    public AudioClip successSound;
    public AudioClip openSound;

    private void Start()
    {
        onHidden = new System.Action(OnHidden);
    }

    public bool IsLocked()
    {
        return gameLocked;
    }

    public void Lock()
    {
        gameLocked = true;
    }

    public void Unlock()
    {
        gameLocked = false;
    }

    public void Show()
    {
        LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeInExpo);
    }

    public void Hide()
    {
        LeanTween.scale(gameObject, new Vector3(0, 0, 1), 0.5f).setEase(LeanTweenType.easeInExpo).setOnComplete(onHidden);
    }

    private void OnHidden()
    {
        gameObject.SetActive(false);
        levelController.OpenRoom();
    }

    public void CheckCombination()
    {
        // The board is solved only when every cell is fixed. An empty array counts as solved. Both
        // cards of the last pair report; the first locks the board, so the second stops here.
        if (gameLocked)
        {
            return;
        }
        foreach(Level033Cell cell in cells)
        {
            if(!cell.IsFixed())
            {
                return;
            }
        }

        Lock();
        AudioManager.Instance.PlaySound(openSound);
        Hide();
    }

    public void OpenCell(Level033Cell cell)
    {
        // Locks the board. Unlock comes here for a pair's first card, from Fix for a match, or
        // after the flip-backs finish.
        Lock();
        if (openedCell == null)
        {
            openedCell = cell;
            Unlock();
        }
        else
        {
            // Cards match when their icon sprites are the same asset.
            if (openedCell.GetIconSprite().Equals(cell.GetIconSprite()))
            {
                openedCell.Fix();
                cell.Fix();

                AudioManager.Instance.PlaySound(successSound);
            }
            else
            {
                // Both cards turn back after 0.2 s so the player can see the mismatch.
                openedCell.Flip(0.2f);
                cell.Flip(0.2f);
            }

            // Cleared in both branches, so the next opened card always starts a new pair.
            openedCell = null;
        }
    }
}
