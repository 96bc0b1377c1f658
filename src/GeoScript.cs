/*
 * Draws an immediate-mode GUI scene that stretches the background GUITexture over the whole screen
 * every frame and shows one ">" button in the lower right that loads the "L3 - Boats" level, while
 * Update quits the application when Escape is pressed.
 */
using UnityEngine;

public class GeoScript : MonoBehaviour
{
	public GUISkin customSkin;
	public string state = string.Empty;
	private float screenCenterX = 0;
	private float screenCenterY = 0;
	
	public GameObject background;
	
	public void OnGUI()
	{
		GUI.skin = customSkin;
		// Screen.width / 2 is integer division before the float assignment, so a width of 1025
		// gives a center of 512.
		screenCenterX = Screen.width / 2;
		screenCenterY = Screen.height / 2;
		
		// Resizes background to fit screen
		Rect inset = background.guiTexture.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.x = -screenCenterX - 1;
		inset.y = -screenCenterY - 1;
		background.guiTexture.pixelInset = inset;
		
		SkipButton();
	}
	
	public void SkipButton()
	{
		if (GUI.Button(new Rect(Screen.width-100, Screen.height-70, 75, 50), ">"))
			Application.LoadLevel("L3 - Boats");
	}
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
