/*
 * Shows one achievement's collection progress from PlayerPrefs. Sync chooses a material for each
 * of four icons and builds a localized description. When at least four parts are recorded, every
 * icon gets defaultMaterial and the text ends with the collected line. Otherwise each icon is
 * masked unless its own Picked key is above zero, and the text shows the part count out of 4.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class AchievementController : MonoBehaviour 
{
	/// <summary>
	/// Infix for both PlayerPrefs and localization keys, for example "Achievements." +
	/// achievementName + ".PartsCollected".
	/// </summary>
	public string achievementName;
	public Image achIcon00;
	public Image achIcon01;
	public Image achIcon02;
	public Image achIcon03;

	public Text achDescription;

	public Material maskMaterial;
	public Material defaultMaterial;



	public void Sync()
	{

		// This read has no explicit default, so a missing key reads as 0 and takes the masked
		// branch.
		if(PlayerPrefs.GetInt("Achievements."+achievementName+".PartsCollected") >= 4)
		{
			achIcon00.material = defaultMaterial;
			achIcon01.material = defaultMaterial;
			achIcon02.material = defaultMaterial;
			achIcon03.material = defaultMaterial;

			achDescription.text =  LanguageManager.Instance.GetTextValue("Artefact")+": "+ LanguageManager.Instance.GetTextValue("Achievements."+achievementName+".Name")+"\n";
			achDescription.text +=  LanguageManager.Instance.GetTextValue("Location")+": "+ LanguageManager.Instance.GetTextValue("Achievements."+achievementName+".Location")+"\n";
			
			achDescription.text +=  LanguageManager.Instance.GetTextValue("Achievement.Collected");

		}
		else
		{

			// All four icons are masked first, so only those whose Picked key is set are revealed
			// below. The part count and the picked flags are separate keys and are not compared
			// here.
			achIcon00.material = maskMaterial;
			achIcon01.material = maskMaterial;
			achIcon02.material = maskMaterial;
			achIcon03.material = maskMaterial;

			if(PlayerPrefs.GetInt("Achievements."+achievementName+".00.Picked",0) > 0)
			{
				achIcon00.material = defaultMaterial;
			}
			if(PlayerPrefs.GetInt("Achievements."+achievementName+".01.Picked",0) > 0)
			{	
				achIcon01.material = defaultMaterial;
			}
			if(PlayerPrefs.GetInt("Achievements."+achievementName+".02.Picked",0) > 0)
			{	
				achIcon02.material = defaultMaterial;
			}
			if(PlayerPrefs.GetInt("Achievements."+achievementName+".03.Picked",0) > 0)
			{
				achIcon03.material  = defaultMaterial;
			}


			achDescription.text =  LanguageManager.Instance.GetTextValue("Artefact")+": "+ LanguageManager.Instance.GetTextValue("Achievements."+achievementName+".Name")+"\n";
			achDescription.text +=  LanguageManager.Instance.GetTextValue("Location")+": "+ LanguageManager.Instance.GetTextValue("Achievements."+achievementName+".Location")+"\n";
			// With 2 parts recorded, the last line reads "<Part>: 2 <Of> 4", with Part and Of
			// taken from localization.
			achDescription.text +=  LanguageManager.Instance.GetTextValue("Notification.Part")+": " + PlayerPrefs.GetInt("Achievements."+achievementName+".PartsCollected") + " " +  LanguageManager.Instance.GetTextValue("Notification.Of") + " "+ 4;
		}
	}





}
