/*
 * Unlocks the level controller, and makes the left or right tape sprite fully opaque, which is
 * what Level015Button checks before it opens the room.
 */
using UnityEngine;

public class Level015Tape : MonoBehaviour
{
	public LevelController controller;
	public SpriteRenderer tapeLeft;
	public SpriteRenderer tapeRight;

	public void Unlock ()
	{
		controller.Unlock ();
	}

	public void ShowTapeLeft ()
	{
		tapeLeft.color = new Color (1f, 1f, 1f, 1f);
	}

	public void ShowTapeRight ()
	{
		tapeRight.color = new Color (1f, 1f, 1f, 1f);
	}
}
