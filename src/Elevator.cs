/*
 * On click, once the current level reports its room opened, the elevator loads that level's next
 * level, or shows the last dialog when there is none; while the room is closed, clicks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Elevator : MonoBehaviour, IPointerClickHandler
{
    GameManager gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (gameManager.GetCurrentLevel().isRoomOpened())
        {
            if (gameManager.GetCurrentLevel() != null && gameManager.GetCurrentLevel().nextLevel != null)
            {
                gameManager.LoadLevel(gameManager.GetCurrentLevel().nextLevel);
            }
            else
            {
                GameManager.Instance.ShowLastDialog();
            }
        }
    }
}
