/*
 * Handles taps on the dark overlay behind dialogs by closing the dialog that is fully shown.
 * Dialogs are checked in a fixed order: pause, help, achievement, rate, last level. A dialog
 * counts only if it is active and its Animator's base layer is in the "PauseDialogShow" state, so
 * taps during a show or hide animation do nothing. The first match is closed through GameManager
 * and the method returns.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BlackHoverController : MonoBehaviour, IPointerClickHandler {

	public GameObject pauseDialog;
	public GameObject helpDialog;
	public GameObject achievementDialog;
	public GameObject rateDialog;
	public GameObject lastLevelDialog;

	#region IPointerClickHandler implementation

	public void OnPointerClick (PointerEventData eventData)
	{
		if(pauseDialog.activeSelf)
		{
			if(pauseDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow")){
				GameManager.Instance.HidePauseDialog();
				return;
			}
		}
		
		if(helpDialog.activeSelf)
		{
			if(helpDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow")){
				GameManager.Instance.HideHelpDialog();
				return;
			}
		}
		
		if(achievementDialog.activeSelf)
		{
			if(achievementDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow")){
				GameManager.Instance.HideMiniAchievementDialog();
				return;
			}
		}
		
		if(rateDialog.activeSelf)
		{
			if(rateDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow")){
				GameManager.Instance.HideRateDialog();
				// Dismissing the rate dialog by tapping the overlay also calls RateLater.
				GameManager.Instance.RateLater();
				return;
			}
		}
		
		if(lastLevelDialog.activeSelf)
		{
			if(lastLevelDialog.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PauseDialogShow")){
				GameManager.Instance.HideLastDialog();
			}
		}
	}

	#endregion


}
