/*
 * Runs an intro slideshow and a multiple-choice question by swapping the background GUITexture's
 * texture according to the string state and integer step fields, both changed by button presses
 * inside OnGUI. Each OnGUI call first resizes the background to the screen, then dispatches on
 * state, with any unknown state falling back to the intro. The intro shows textures for steps 1 to
 * 4 and at step 5 switches state to "Q1", after which step is reused to record the chosen answer.
 * Once an answer is picked, ans stays true, so the matching result texture keeps showing.
 */
using UnityEngine;

public class TriviaScript : MonoBehaviour
{
	public GUISkin customSkin;
	public string state = "intro";
	public int step = 0;
	private float screenCenterX = 0;
	private float screenCenterY = 0;
	
	public GameObject background;
	
	// Texture to change background
	public Texture intro1;
	public Texture intro2;
	public Texture intro3;
	public Texture intro4;
	
	public Texture Q1bg;
	public Texture Q11;
	public Texture Q12;
	public Texture Q13;
	
	public Texture Q2bg;
	public Texture Q21;
	public Texture Q22;
	public Texture Q23;
	
	public Texture Q3bg;
	public Texture Q31;
	public Texture Q32;
	public Texture Q33;
	
	
	public Texture Tbg;
	
	
	private bool ans = false;
	
	public void OnGUI()
	{
		GUI.skin = customSkin;
		screenCenterX = Screen.width / 2;
		screenCenterY = Screen.height / 2;
		
		// Resizes background to fit screen
		Rect inset = background.guiTexture.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.x = -screenCenterX - 1;
		inset.y = -screenCenterY - 1;
		background.guiTexture.pixelInset = inset;
		
		// Display appropriate state
		switch(state)
		{
			case "intro":
				DisplayIntro();
				break;
			case "Q1":
				DisplayQ1();
				break;
			case "Q2":
				DisplayQ2();
				break;
			case "Q3":
				DisplayQ3();
				break;
				
			default:
				DisplayIntro();
				break;
		}
	}
	
	public void DisplayIntro()
	{
		switch(step)
		{
			case 1:
				background.guiTexture.texture = intro1;
				break;
			case 2:
				background.guiTexture.texture = intro2;
				break;
			case 3:
				background.guiTexture.texture = intro3;
				break;
			case 4:
				background.guiTexture.texture = intro4;
				break;
			case 5:
				// step is not reset here, so DisplayQ1 starts with step still 5 until an answer
				// button overwrites it with 1, 2 or 3.
				state = "Q1";
				break;
			// The initial step of 0 also shows intro1.
			default:
				background.guiTexture.texture = intro1;
				break;
		}
		
		if (GUI.Button(new Rect(Screen.width-185, Screen.height-70, 75, 50), ">"))
			step++;
		SkipButton("Q1");
	}
	
	public void DisplayQ1()
	{
		background.guiTexture.texture = Q1bg;
		
		if(!ans){
		GUI.Box(new Rect(screenCenterX-210, screenCenterY-210, 420, 420), "");
		
		GUI.Label(new Rect(screenCenterX-150, screenCenterY-175, 300, 100), "What is the name of the river that connects the vineyards to Porto?");
		if (GUI.Button(new Rect(screenCenterX-200, screenCenterY-45, 400, 75), "Mondego"))
		{
			step = 1;
			ans = true;
		}
		if (GUI.Button(new Rect(screenCenterX-200, screenCenterY+40, 400, 75), "Tagus"))
		{
			step = 2;
			ans = true;
		}
		if (GUI.Button(new Rect(screenCenterX-200, screenCenterY+125, 400, 75), "Douro"))
		{
			step = 3;
			ans = true;
		}
		
		} else {
		// Only steps 1 to 3 have a case, so any other value leaves the Q1bg texture set above in
		// place.
		switch(step)
		{
			case 1:
				background.guiTexture.texture = Q11;
				break;
			case 2:
				background.guiTexture.texture = Q12;
				break;
			case 3:
				background.guiTexture.texture = Q13;
				break;
		}
		}
		
		
		SkipButton("");
	}
	
	public void DisplayQ2()
	{
		background.guiTexture.texture = Q2bg;
		SkipButton("");
	}
	
	public void DisplayQ3()
	{
		background.guiTexture.texture = Q3bg;
		SkipButton("");
	}
	
	public void BackButton()
	{
		// An empty state falls to the default case in OnGUI, which shows the intro.
		if (GUI.Button(new Rect(20, 20, 75, 75), "<"))
			state = string.Empty;
	}
	
	public void SkipButton(string text)
	{
		// An empty target loads the "L2 - Geo" level; any other string becomes the new state,
		// which lets the intro jump straight to "Q1".
		if (GUI.Button(new Rect(Screen.width-100, Screen.height-70, 75, 50), "skip"))
			if (text == string.Empty)
				Application.LoadLevel("L2 - Geo");
			else
				state = text;
	}
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
