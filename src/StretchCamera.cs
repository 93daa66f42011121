/*
 * In Awake, replaces the camera's x and y projection scales with values derived from the design
 * size, without regard to the screen's aspect ratio.
 */
using UnityEngine;

public class StretchCamera : MonoBehaviour
{
	public float designWidth = 480;
	public float designHeight = 800;

	void Awake()
	{
		float screenSize = designHeight / GetComponent<Camera>().orthographicSize;
		
		float scaleX = screenSize / designHeight;
		float scaleY = screenSize / designWidth;

		Matrix4x4 scale = GetComponent<Camera>().projectionMatrix;
		// m00 scales x and m11 scales y. With orthographicSize 5 they become 800/(5*480) ≈ 0.333
		// and 1/5 = 0.2.
		scale.m00 = scaleY;
		scale.m11 = scaleX;

		GetComponent<Camera>().projectionMatrix = scale;
	}
}
