/*
 * Holds the inventory cells and the level title. Lookups scan the cells in list order and return
 * the first match, or null if there is none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : MonoBehaviour {

    public List<Cell> cells;
    public Text levelName;

    public Cell GetFreeCell() {
        foreach (Cell cell in cells) {
            if (cell.isEmpty()) {
                return cell;
            }
        }
        return null;
    }

    public Cell FindSelectedCell() {
        foreach (Cell cell in cells) {
            // A toggle left on in an empty cell does not count as a selection.
            if (!cell.isEmpty() && cell.GetToggle().isOn) {
                return cell;
            }
        }
        return null;
    }

    public void Deselect() {
        foreach (Cell cell in cells) {
            cell.GetToggle().isOn = false;
        }
    }

    /// <summary>
    /// GameManager calls this before each level spawns and when returning to the menu. Cells
    /// without a toggle are still emptied.
    /// </summary>
    public void Cleanup() {
        foreach (Cell cell in cells) {
            if (cell.GetToggle() != null) {
                cell.GetToggle().isOn = false;
            }
            if (!cell.isEmpty()) {
                cell.Clean();
            }
        }
    }

    public void SetLevelName(string name) {
        levelName.text = name;
    }

}
