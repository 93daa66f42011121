/*
 * Lighting the matches with OnUsed plays both sounds, shows the fire and starts a three-second
 * timer in Update. When the timer runs out, a warning is shown and the table slides to local x
 * -2.2. Only after that tween completes does the level controller open the room.
 */
using UnityEngine;

public class Level028Matches : MonoBehaviour
{

    public LevelController levelController;
    public GameObject fire;
    public GameObject warning;
    public GameObject table;

    private System.Action onTableMoved;
    private bool timeActive;
    private float timer;

    private AudioManager audioManager;
    public AudioClip matchesSound;
    public AudioClip fireSound;

    private void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();

        timer = 0;

        onTableMoved = new System.Action(OnTableMoved);
    }

    private void OnTableMoved()
    {
        levelController.OpenRoom();
    }

    private void Update()
    {
        if (timeActive)
        {
            timer += Time.deltaTime;

            if(timer >= 3)
            {
                // The flag is cleared at once, so the warning and the move start only on the first
                // frame past three seconds.
                timeActive = false;

                warning.SetActive(true);
                LeanTween.moveLocalX(table, -2.2f, 1f).setEase(LeanTweenType.easeInExpo).setOnComplete(onTableMoved);
            }
        }
    }

    public void OnUsed()
    {
        audioManager.PlaySound(matchesSound);
        audioManager.PlaySound(fireSound, 0.5f);
        fire.SetActive(true);
        timeActive = true;
    }

}
