/*
 * OnDoorUnlocked opens the room through the level controller. The class holds no other logic.
 */
using UnityEngine;

public class Level012Key : MonoBehaviour
{
	public LevelController controller;

	public void OnDoorUnlocked ()
	{
		controller.OpenRoom ();
	}
}
