/*
 * Gameplay HUD. Its button callbacks re-raise static events that GamePlayManager forwards to input
 * handling or the pause screen, and its update methods write the health fill, ammo and kill text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour
{
	public delegate void ButtonDownEvent (GameObject obj);
	public static event ButtonDownEvent OnButtonDown;

	public delegate void ButtonUpEvent (GameObject obj);
	public static event ButtonUpEvent OnButtonUp;

	public delegate void PauseButtonEvent ();
	public static event PauseButtonEvent OnPauseBtnEvent;
	
	public Text healthText;
	public Text clipText;
	public Text killCountText;
	public GameObject healthBar;
	public Image healthBarFiller;
	public GameObject bloodImage;
	public GameObject mirrorImage;

	/// <summary>
	/// The health bar is shown only for the level indices listed; other levels keep it as set in
	/// the scene.
	/// </summary>
	void Start()
	{
		if(SessionManager.currentLevelNumber == 6 || SessionManager.currentLevelNumber == 7 || SessionManager.currentLevelNumber == 11 ||
		   SessionManager.currentLevelNumber == 14 || SessionManager.currentLevelNumber == 18 || SessionManager.currentLevelNumber == 19 ||
		   SessionManager.currentLevelNumber == 20 || SessionManager.currentLevelNumber == 22 ||
		   SessionManager.currentLevelNumber == 24 || SessionManager.currentLevelNumber == 25 || SessionManager.currentLevelNumber == 27 || SessionManager.currentLevelNumber == 29)
		{
			healthBar.SetActive(true);
		}
	}

	public void ButtonDown (GameObject obj)
	{
		if(OnButtonDown != null)
		{
			OnButtonDown(obj);
		}
	}

	public void ButtonUp(GameObject obj)
	{
		if(OnButtonUp != null)
		{
			OnButtonUp(obj);
		}
	}

	public void pauseButtonAction()
	{
		if(OnPauseBtnEvent != null)
		{
			OnPauseBtnEvent();
		}
	}

	/// <summary>
	/// Any key other than "Ammo" or "Kills" is ignored.
	/// </summary>
	public void UpdateText (string str, string value)
	{
		switch(str)
		{
			case "Ammo":
				clipText.text = value;
				break;

			case "Kills":
				killCountText.text = value;
				break;
		}
	}

	public void UpdateHealthFiller(float value)
	{
		healthBarFiller.fillAmount = value;
	}
	

	/// <summary>
	/// Writes bullets left over clip size, for example "7/10".
	/// </summary>
	public void updateRemainingBullets(int clipSize, int remainingBullets)
	{
		clipText.text = remainingBullets + "/" + clipSize;
	}
}
