/*
 * Switches the main menu between three canvas groups (main, levels and achievements) with DOTween
 * fades, and keeps the visible one in currentDialog. Each Show method brings in its target and
 * disables the back and achievements buttons. It then fades out the previous group in a tween
 * whose OnComplete deactivates that group and sets the buttons for the new screen. If the target
 * is already current, no switch case matches, so both buttons stay disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MainMenuController : MonoBehaviour
{

	GameManager gameManager;

	public Button buttonBack;
	public Button buttonAchiv;

	/// <summary>
	/// Holds one of the DIALOG_ constants; Start sets it to DIALOG_MAIN.
	/// </summary>
	int currentDialog;
	public const int DIALOG_MAIN = 0;
	public const int DIALOG_LEVELS = 1;
	public const int DIALOG_ACHIEVEMENTS = 2;

	public CanvasGroup mainGroup;
	public CanvasGroup levelsGroup;
	public CanvasGroup achievementsGroup;

	// Use this for initialization
	void Start ()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		currentDialog = DIALOG_MAIN;
	
	}
	
	public void Quit(){
		AudioManager.Instance.PlayTapSound();
		Application.Quit();
	}
	
	public void ShowLevelsSubmenu(){
		AudioManager.Instance.PlayTapSound();

		levelsGroup.alpha = 0;
		levelsGroup.gameObject.SetActive (true);
		levelsGroup.DOFade (1, 0.5f);
		buttonBack.interactable = false;
		buttonAchiv.interactable = false;

		switch(currentDialog){
		case DIALOG_MAIN:
			// A zero-length fade delayed by 0.5 s keeps the main group visible under the incoming
			// 0.5 s fade, then hides it once that fade ends.
			mainGroup.DOFade(0,0).SetDelay(0.5f).OnComplete (()=>{
				mainGroup.gameObject.SetActive (false);
				buttonBack.interactable = true;
				buttonAchiv.interactable = true;
			});
			break;
		case DIALOG_ACHIEVEMENTS:
			achievementsGroup.DOFade (0, 0.2f).OnComplete (()=>{
				achievementsGroup.gameObject.SetActive (false);
				buttonBack.interactable = true;
				buttonAchiv.interactable = true;
			});
			break;
		}

		currentDialog = DIALOG_LEVELS;

	}
	
	public void ShowMainSubmenu(){
		AudioManager.Instance.PlayTapSound();

		mainGroup.alpha = 0;
		mainGroup.gameObject.SetActive (true);
		// The main group appears at once instead of fading; only the group being left fades out,
		// over 0.2 s.
		mainGroup.alpha = 1;
		buttonBack.interactable = false;
		buttonAchiv.interactable = false;

		switch(currentDialog){
		case DIALOG_LEVELS:
			levelsGroup.DOFade (0, 0.2f).OnComplete (()=>{
				levelsGroup.gameObject.SetActive (false);
				// On the main screen the back button stays disabled and only the achievements
				// button is re-enabled.
				buttonBack.interactable = false;
				buttonAchiv.interactable = true;
			});
			break;

		case DIALOG_ACHIEVEMENTS:
			achievementsGroup.DOFade (0, 0.2f).OnComplete (()=>{
				achievementsGroup.gameObject.SetActive (false);
				buttonBack.interactable = false;
				buttonAchiv.interactable = true;
			});
			break;

		}

		currentDialog = DIALOG_MAIN;
		
	}
	
	public void ShowAchievementsSubmenu(){
		AudioManager.Instance.PlayTapSound();

		achievementsGroup.alpha = 0;
		achievementsGroup.gameObject.SetActive (true);
		// UpdateControllers on the group's AchievementsManager runs after activation and before
		// the fade starts.
		achievementsGroup.gameObject.GetComponent<AchievementsManager>().UpdateControllers();
		achievementsGroup.DOFade(1,0.5f);
		buttonBack.interactable = false;
		buttonAchiv.interactable = false;

		switch(currentDialog){
		case DIALOG_MAIN:
			mainGroup.DOFade(0,0).SetDelay(0.5f).OnComplete (()=>{
				mainGroup.gameObject.SetActive (false);
				buttonBack.interactable = true;
				buttonAchiv.interactable = false;
			});
			break;
		case DIALOG_LEVELS:
			// On this path the levels group waits the 0.5 s delay and then fades over 0.2 s, so
			// the switch takes 0.7 s in all.
			levelsGroup.DOFade (0,0.2f).SetDelay(0.5f).OnComplete (()=>{
				levelsGroup.gameObject.SetActive (false);
				buttonBack.interactable = true;
				buttonAchiv.interactable = false;
			});
			break;
		}
		
		currentDialog = DIALOG_ACHIEVEMENTS;

	}

}
