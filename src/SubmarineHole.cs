/*
 * On tap, locks the LevelController and moves objectToMove locally with a one-second LeanTween
 * ease: to (0,6,0) when underwater is set, otherwise to the origin. When the tween finishes,
 * onGoDown or onGoUp is invoked if assigned and the controller is unlocked, so Lock and Unlock
 * bracket the whole move. underwater is not changed here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class SubmarineHole : MonoBehaviour, IPointerClickHandler {

	public bool underwater;
	public LevelController controller;
	public GameObject objectToMove;

	public Action onGoDown;
	public Action onGoUp;

	Vector3 insidePosition;
	Vector3 outsidePosition;

	Action onMoveComplete;

	void Start () {

		insidePosition = new Vector3(0.0f,0.0f,0.0f);
		outsidePosition = new Vector3(0.0f,6.0f,0.0f);

	}

	void Unlock(){
		controller.Unlock ();
	}

	void GoUnderwater(){
		LeanTween.moveLocal (objectToMove.gameObject, this.outsidePosition, 1.0f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (()=>{
			if (onGoDown != null) {
				onGoDown ();
			}
			Unlock ();
		});
	}

	void GoInside(){
		LeanTween.moveLocal (objectToMove.gameObject, this.insidePosition, 1.0f).setEase (LeanTweenType.easeInOutQuad).setOnComplete (()=>{
			if (onGoUp != null) {
				onGoUp ();
			}
			Unlock ();
		});
	}

	#region IPointerClickHandler implementation
	public void OnPointerClick (PointerEventData eventData)
	{
		controller.Lock ();
		if (underwater) {
			this.GoUnderwater ();
		}else{
			this.GoInside ();
		}
	}
	#endregion
}
