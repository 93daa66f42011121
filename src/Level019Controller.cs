/*
 * Opens the room on the LevelController of this same object when each holder is within 0.2 world
 * units of its roller, then disables both levers. The positions are compared as 2D points, so z is
 * ignored.
 */
using UnityEngine;

public class Level019Controller : MonoBehaviour
{
	public Transform holderLeft;
	public Transform rollerLeft;
	public Transform holderRight;
	public Transform rollerRight;
	public Level019Lever leverLeft;
	public Level019Lever leverRight;

	public void CheckCombination ()
	{
		if (Vector2.Distance (holderLeft.position, rollerLeft.position) < 0.2f && Vector2.Distance (holderRight.position, rollerRight.position) < 0.2f) {
			leverLeft.enabled = false;
			leverRight.enabled = false;
			gameObject.GetComponent<LevelController> ().OpenRoom ();
		}
	}
}
