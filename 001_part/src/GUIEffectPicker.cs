/*
 * Draws a row of buttons, one per FX entry, that each spawn a copy at that entry's position and
 * rotation, plus a slider for game speed.
 */
using UnityEngine;


public class GUIEffectPicker : MonoBehaviour {

	public Transform[] FX;
 
	public void  OnGUI (){
		
		for (int i = 0; i < FX.Length; i++){
			// Buttons are 120 by 80 pixels, so button 2 starts at x = 240.
			if (GUI.Button(new Rect(120 * i, 0, 120, 80), FX[i].gameObject.name)){
				Instantiate(FX[i], FX[i].position, FX[i].rotation);
			}
		}

		// A slider value of 0 freezes time and 15 runs it fifteen times faster.
		Time.timeScale = GUI.HorizontalSlider(new Rect(0, 130, Screen.width, 10), Time.timeScale, 0, 15);

	}

	public void  Main (){
		
	} 
}
