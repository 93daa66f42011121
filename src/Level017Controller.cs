/*
 * Opens the room on the LevelController of this same object once every arrow reports a valid
 * angle, then disables all the arrows and itself. The arrows call CheckCombination after each
 * rotation, and a single invalid arrow ends the check early.
 */
using UnityEngine;

public class Level017Controller : MonoBehaviour
{
    public Level017Arrow[] arrows;

    public void CheckCombination()
    {
        foreach (Level017Arrow arrow in arrows)
        {
            if (!arrow.IsValid())
            {
                return;
            }
        }
        foreach (Level017Arrow arrow in arrows)
        {
            arrow.enabled = false;
        }

        gameObject.GetComponent<LevelController>().OpenRoom();
        this.enabled = false;
    }
}
