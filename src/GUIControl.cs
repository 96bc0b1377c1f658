/*
 * Draws the score at the top centre until Finish is called, then draws it centred with a Back
 * button that loads scene 0. Scores change through UpdateScore.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour {

	public float score;
	public bool finalScore;
	public GUISkin customSkin;
	
	public void OnGUI() {
		
		GUI.skin = customSkin;
		
		if(!finalScore)
			GUI.Label(new Rect(((Screen.width/2)-110),0.1f,220,100),"SCORE: "+score);
		else {
			GUI.Label(new Rect(((Screen.width/2)-110),((Screen.height/2)-100),220,100),"SCORE: "+score);
			if(GUI.Button(new Rect(((Screen.width/2)-200),((Screen.height/2)-33),400,75),"Back"))
				Application.LoadLevel(0);
		}
	}
	
	public void Update () {
		
		if(Input.touchCount > 0)
		{
			foreach(Touch touch in Input.touches)
		    {
				// Each touch sends MoveLeft or MoveRight to the object named "Boat" depending on
				// its side of the screen; a touch exactly at the centre does nothing.
				if(touch.position.x < Screen.width/2)
					GameObject.Find("Boat").SendMessage("MoveLeft");
				if(touch.position.x > Screen.width/2)
				 	GameObject.Find("Boat").SendMessage("MoveRight");
			}
			
		}
		
	}
	
	public void UpdateScore(float scoreIncrease) {
		score += scoreIncrease;	
	}
	
	public void Finish() {
		finalScore = true;
	}
}
