/*
 * Saves a screenshot under Screenshots/ whenever space is pressed. The file name uses the local
 * time down to ten-thousandths of a second.
 */
using UnityEngine;
using System;

public class ScreenShotter : MonoBehaviour
{

    // Update is called once per frame
    void Update ()
    {
		if(Input.GetKeyDown("space")){
			TakeScreenshot();
		}
    }

	void TakeScreenshot(){
		Application.CaptureScreenshot ("Screenshots/Screenshot"+DateTime.Now.ToString("yyyyMMddHHmmssffff")+".png");
	}
}
