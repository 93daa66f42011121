/*
 * Runs a path-drawing puzzle on a 5 by 5 grid held row by row in cells. The player picks an empty
 * start cell. Each direction then slides the current cell as far as empty cells allow and fills
 * the cells it leaves behind. After each action the arrow controls sit on the current cell and
 * appear only for directions with an empty neighbour. When no arrow is left the field is judged:
 * if no cell is empty, the mini-game shrinks away and the room opens. Otherwise every non-block
 * cell is cleared for a new try.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level045Field : MonoBehaviour
{
    /// <summary>
    /// The state codes double as indexes into sprites, so sprites needs entries 0 through 3.
    /// </summary>
    private static readonly int STATE_EMPTY = 0;
    private static readonly int STATE_BLOCK = 1;
    private static readonly int STATE_FILLED = 2;
    private static readonly int STATE_CURRENT = 3;

    private static readonly int DIRECTION_UP = 0;
    private static readonly int DIRECTION_DOWN = 1;
    private static readonly int DIRECTION_LEFT = 2;
    private static readonly int DIRECTION_RIGHT = 3;

    public LevelController controller;

    public Level045Cell[] cells;
    public Sprite[] sprites;
    public GameObject controls;
    public GameObject controlUp;
    public GameObject controlDown;
    public GameObject controlLeft;
    public GameObject controlRight;

    /// <summary>
    /// Starting layout, row by row: 1 is a block and 0 an empty cell. It needs at least as many
    /// entries as cells.
    /// </summary>
    private int[] field = {0, 0, 0, 0, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0, 1, 0, 0, 0, 0, 1};
    private Level045Cell currentCell;
    private System.Action onMiniGameClosed;

    public AudioClip errorSound;
    public AudioClip successSound;
    public AudioClip selectCell;

    void Start()
    {
        LoadInitialData();

        onMiniGameClosed = OnMiniGameClosed;
    }

    private void OnMiniGameClosed()
    {
        controller.OpenRoom();
    }

    public Sprite GetDrawableByState(int state)
    {
        return sprites[state];
    }

    public void SelectCell(Level045Cell cell)
    {
        // A start cell can be picked only when it is empty and no path is in progress. Other
        // clicks only refresh the controls.
        if (cell.GetState() == STATE_EMPTY && currentCell == null)
        {
            currentCell = cell;

            cell.SetState(STATE_CURRENT);
            
            AudioManager.Instance.PlaySound(selectCell);
        }

        UpdateFieldState();
    }

    public void MoveByDirection(int direction)
    {
        int index = 0;

        // Each pass moves one step and stops at the edge or at the first neighbour that is not
        // empty. For example, from index 0 moving right along the empty top row fills 0 to 3 and
        // stops on 4.
        while (true)
        {
            index = GetCellID(currentCell);
            
            if (direction == DIRECTION_UP)
            {
                // The row above is 5 indexes back, and index below 5 means the top row.
                if (index >= 5 && cells[index - 5].GetState() == STATE_EMPTY)
                {
                    currentCell.SetState(STATE_FILLED);
                    currentCell = cells[index - 5];
                }
                else
                {
                    break;
                }
            }
            else if (direction == DIRECTION_DOWN)
            {
                // Indexes 20 to 24 form the bottom row, so up to 19 there is a row below.
                if (index <= 19 && cells[index + 5].GetState() == STATE_EMPTY)
                {
                    currentCell.SetState(STATE_FILLED);
                    currentCell = cells[index + 5];
                }
                else
                {
                    break;
                }
            }
            else if (direction == DIRECTION_LEFT)
            {
                // Column checks stop a move from wrapping onto the next row. A multiple of 5 is
                // the left edge.
                if (index % 5 != 0 && cells[index - 1].GetState() == STATE_EMPTY)
                {
                    currentCell.SetState(STATE_FILLED);
                    currentCell = cells[index - 1];
                }
                else
                {
                    break;
                }
            }
            else if (direction == DIRECTION_RIGHT)
            {
                // An index one below a multiple of 5 is the right edge.
                if ((index + 1) % 5 != 0 && cells[index + 1].GetState() == STATE_EMPTY)
                {
                    currentCell.SetState(STATE_FILLED);
                    currentCell = cells[index + 1];
                }
                else
                {
                    break;
                }
            }
        }
        
        // Marks the cell where the slide stopped. If no step was possible, the same cell stays
        // current.
        currentCell.SetState(STATE_CURRENT);

        UpdateFieldState();
    }

    private void CheckField()
    {
        bool valid = true;

        // Solved only if no cell is still empty. Block, filled and current cells all count as
        // covered.
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].GetState() == STATE_EMPTY)
            {
                valid = false;
            }
        }

        if (valid)
        {
            // The field shrinks away before the room opens. With no current cell left, a click during
            // the shrink does not judge the field again.
            currentCell = null;
            LeanTween.scale(gameObject, new Vector3(0f, 0f, 0f), 0.5f).setDelay(0.3f).setEase(LeanTweenType.easeInExpo).setOnComplete(onMiniGameClosed);
            
            AudioManager.Instance.PlaySound(successSound);
        }
        else
        {
            // Blocks stay, while filled and current cells go back to empty so a new path can
            // start.
            for (int i = 0; i < cells.Length; i++)
            {
                if (cells[i].GetState() != STATE_BLOCK)
                {
                    cells[i].SetState(STATE_EMPTY);
                }
            }

            currentCell = null;
            
            AudioManager.Instance.PlaySound(errorSound);
        }
    }

    private void LoadInitialData()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].SetState(field[i]);
        }
    }

    /// <summary>
    /// Linear search by Equals that returns -1 when the cell is not in the grid.
    /// </summary>
    private int GetCellID(Level045Cell cell)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].Equals(cell))
            {
                return i;
            }
        }

        return -1;
    }

    private void UpdateFieldState()
    {
        if (currentCell != null)
        {
            // All four arrows are shown first, and each arrow whose move would fail is then hidden
            // using the same bounds as MoveByDirection.
            controls.transform.position = currentCell.transform.position;
            controls.SetActive(true);
            controlUp.SetActive(true);
            controlDown.SetActive(true);
            controlLeft.SetActive(true);
            controlRight.SetActive(true);

            int cellIndex = GetCellID(currentCell);

            // The || short-circuits, so an edge index never reads outside the array. For example,
            // index 2 hides the up arrow without reading cells[-3].
            if (cellIndex < 5 || cells[cellIndex - 5].GetState() != STATE_EMPTY)
            {
                controlUp.SetActive(false);
            }

            if (cellIndex > 19 || cells[cellIndex + 5].GetState() != STATE_EMPTY)
            {
                controlDown.SetActive(false);
            }

            if (cellIndex % 5 == 0 || cells[cellIndex - 1].GetState() != STATE_EMPTY)
            {
                controlLeft.SetActive(false);
            }

            if ((cellIndex + 1) % 5 == 0 || cells[cellIndex + 1].GetState() != STATE_EMPTY)
            {
                controlRight.SetActive(false);
            }

            // A dead end starts judging at once, with no separate submit step.
            if (!controlUp.activeSelf && !controlDown.activeSelf && !controlLeft.activeSelf && !controlRight.activeSelf)
            {
                CheckField();
            }
        }
        else
        {
            // With no path in progress the controls are hidden.
            controls.SetActive(false);
        }
    }
}
