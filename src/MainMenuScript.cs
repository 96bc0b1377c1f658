/*
 * Draws the main menu with IMGUI, choosing the screen to show each frame from the state string.
 * Menu buttons set state to a sub-screen, and each sub-screen's back button clears it again. Play
 * loads the scene "L1 - Trivia", and Escape quits.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	
	public GUISkin customSkin;
	/// <summary>
	/// An empty value, or any value not matched in OnGUI, shows the main menu.
	/// </summary>
	public string state = string.Empty;
	private float screenCenterX;
	private float screenCenterY;

	public void OnGUI() {
		
		GUI.skin = customSkin;
		
		// We need this info so we know where the center of the screen is when we position the GUI elements
		screenCenterX = Screen.width/2;
		// Recomputed each OnGUI call, so the layout follows resolution changes.
		screenCenterY = Screen.height/2;
		
		
		// Pass different functions depending on what state we are in.
		if(state == "highscores")
			DisplayHighScores();
		else if(state == "info")
			DisplayInfo();
		else if(state == "options")
			DisplayOptions();
		else
			DisplayMainMenu();
	}
	
	
	public void DisplayHighScores() {
		GUI.Label(new Rect((screenCenterX-50), 20, 100, (screenCenterY+210)),"High Scores", "Title");
		BackButton();
	}
	
	public void DisplayInfo() {
		GUI.Label(new Rect((screenCenterX-50), 20, 100, (screenCenterY+210)),"More Info", "Title");
		BackButton();
	}
	
	public void DisplayOptions() {
		GUI.Label(new Rect((screenCenterX-50), 20, 100, (screenCenterY+210)),"Options", "Title");
		BackButton();
	}
	
	public void DisplayMainMenu() {
		// The 420-pixel box is centred on screen. Its four 400×75 buttons are spaced 85 pixels
		// apart, starting 130 pixels above the centre.
		GUI.Box(new Rect((screenCenterX-210), (screenCenterY-210), 420, 420), "Unlocking Porto");
		if(GUI.Button(new Rect((screenCenterX-200), (screenCenterY-130), 400, 75), "Play!"))
			Application.LoadLevel("L1 - Trivia");
		if(GUI.Button(new Rect((screenCenterX-200), (screenCenterY-45), 400, 75),"High Scores"))
			state = "highscores";
		if(GUI.Button(new Rect((screenCenterX-200), (screenCenterY+40), 400, 75),"More Info"))
			state = "info";
		if(GUI.Button(new Rect((screenCenterX-200), (screenCenterY+125), 400, 75),"Game Options"))
			state = "options";
	}
	
	public void BackButton() {
		// Clearing state returns OnGUI to the main menu on the next GUI pass.
		if(GUI.Button(new Rect(20, 20, 75, 75), "<"))
			state = string.Empty;
	}
	
	public void Update() {
		if(Input.GetKeyDown(KeyCode.Escape))
				Application.Quit();		
	}
	
}
