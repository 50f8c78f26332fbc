/*
 * Routes button presses by index: buttonClick forwards the index to subscribers of the static
 * onAUbuttonclick event, while btnAction plays the click sound and opens an external page chosen
 * by index.
 */
using UnityEngine;

public class AboutUS : MonoBehaviour
{
	public delegate void AUButtonClick (int index);
	public static event AUButtonClick onAUbuttonclick;

	public void buttonClick(int index)
	{
		// The null check skips raising the event when nothing is subscribed.
		if (onAUbuttonclick != null)
		{
			onAUbuttonclick(index);
		}
	}

	public void btnAction(int index)
	{
		SoundManager.PlayFX(SoundManager.FX.ButtonClick);
	    // Indices 0 to 4 each open one page; any other index only plays the sound.
	    switch (index)
	    {
	        // facebook
	        case 0:
	            Application.OpenURL("https://www.facebook.com/examplestudio");
	            break;
	        // Google plus
	        case 1:
	            Application.OpenURL("https://plus.google.com/+ExampleStudioChannel");
	            break;
	        // Twitter
	        case 2:
	            Application.OpenURL("https://twitter.com/ExampleStudio/");
	            break;
	        // Youtube
	        case 3:
	            Application.OpenURL("https://www.youtube.com/user/examplestudio");
	            break;
	        // Privacy policy
	        case 4:
	            Application.OpenURL("http://studio.example/privacy-policy/");
	            break;
	    }
	}
}
