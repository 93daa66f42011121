/*
 * Moves a roller up and down while its lever is on, bouncing between two local heights and playing
 * a hit sound at each end. When the lever is off, Update skips all work, so the roller stays where
 * it stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level019PillarController : MonoBehaviour {

    public float velocity;
    private float yPosition;
    public Level019Lever lever;
    public GameObject roller;

    public AudioClip hitSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        // Replaces any inspector value, so the roller starts at height 0 moving upward at 10 units
        // per second.
        velocity = 10;
        yPosition = 0;
    }

    // Update is called once per frame
    void Update() {
        if (lever.IsOn()) {
            yPosition += velocity * Time.deltaTime;
            // Past a limit the position is clamped just inside it and the direction flips, e.g.
            // 2.65 becomes 2.635 with velocity -10, so the next frame moves away from the edge.
            if (yPosition < -1.76f) {
                yPosition = -1.755f;
                velocity *= -1;
                audioManager.PlaySound(hitSound);
            }
            else if (yPosition > 2.64) {
                yPosition = 2.635f;
                velocity *= -1;
                audioManager.PlaySound(hitSound);
            }
            roller.transform.localPosition = new Vector3(roller.transform.localPosition.x, yPosition, -0.03f);
        }
    }
}
