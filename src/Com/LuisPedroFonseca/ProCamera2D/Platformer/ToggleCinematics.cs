/*
 * Draws an IMGUI button at the top left that starts or stops the assigned cinematics, labelled by
 * its current state. A second ">" button, drawn only while playing, advances to the next target.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D.Platformer
{
	public class ToggleCinematics : MonoBehaviour 
	{
		public ProCamera2DCinematics Cinematics;
        void OnGUI()
        {
            if (GUI.Button(new Rect(5, 5, 180, 30), (Cinematics.IsPlaying ? "Stop" : "Start") + " Cinematics"))
            {			
            	if (Cinematics.IsPlaying)
            		Cinematics.Stop();
            	else
            		Cinematics.Play();
            }
         
            // Short-circuit evaluation means the ">" button is not even drawn unless the
            // cinematics are playing.
            if(Cinematics.IsPlaying && GUI.Button(new Rect(195, 5, 40, 30), ">"))
            {				
            	Cinematics.GoToNextTarget();
            }
        }
	}
}
