/*
 * Drives the in-level UI flow. It switches between gameplay graphics, the pause menu and the end
 * dialogs, freezing Time.timeScale and pausing audio while a menu or dialog is up. OnGameOver and
 * OnLevelComplete hide gameplay graphics and schedule the matching dialog with Invoke. The static
 * GamePlayEnabled and isPaused flags expose the play state, and ads are requested only while
 * Removeads is 0.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour 
{
	public GameObject pauseMenu;
	public GameObject GameOverDialogue;
	public GameObject LevelCompleteDialogue;
	public GameObject GamePlayGraphics;
    public GameObject pause_btn;
	/// <summary>
	/// It is static, so it survives scene loads; Start resets it for each level.
	/// </summary>
	public static bool GamePlayEnabled;
	bool IsSuccess;
	bool IsFailed;
    public static bool isPaused = false;
    int CurrentLevel;
	void Start () 
	{
        // A previous pause or end dialog may have left timeScale at 0, so it is restored here.
        Time.timeScale = 1;
		GamePlayEnabled = true;
		IsSuccess = false;
		IsFailed = false;
		isPaused = false;
		GamePlayGraphics.SetActive (true);
		pauseMenu.SetActive (false);
		GameOverDialogue.SetActive (false);
		LevelCompleteDialogue.SetActive (false);

        CurrentLevel = PlayerPrefs.GetInt("level");

        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.hideBanner();
            AdsManager.Instance.showBanner();
        }
	}

    void Update()
    {
        //If The Escape Key Is Pressed While No End Dialog Is Shown
        if (Input.GetKeyUp(KeyCode.Escape) && !IsSuccess && !IsFailed)
        {
            //If The Game Is Not Currently Paused
            if (!isPaused)
            {
                OnPause();

            }
            else//If The Game Is Currently Paused
            {

                OnResume();

            }
        }
    }

	public void OnPause()
	{
		isPaused = true;
        pause_btn.SetActive(false);
		GamePlayGraphics.SetActive(false);
		pauseMenu.SetActive (true);
		GamePlayEnabled = false;
		AudioListener.pause = true;
		// Freezing timeScale stops physics and scaled-time Invoke calls until OnResume sets it
		// back to 1.
		Time.timeScale = 0;
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.hideBanner();
            AdsManager.Instance.showBanner();
            AdsManager.Instance.showUnityHeyzap();
        }
	}

	public void OnResume()
	{
        pause_btn.SetActive(true);
		isPaused = false;
		Time.timeScale = 1;
        // Audio stays paused on resume when the sound setting is off.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        pauseMenu.SetActive (false);
		GamePlayGraphics.SetActive(true);
		GamePlayEnabled = true;
	}

	public void OnRetry()
	{
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
		Application.LoadLevel(Application.loadedLevel);
	}

	public void OnMainMenu()
	{
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
		Application.LoadLevel(1);
	}

	public void OnLevelChange()
	{
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
		Application.LoadLevel(2);
	}

	public void OnLevelComplete()
	{
		GamePlayEnabled = false;
        PlayerPrefs.Save();
        // UnlockedLevel rises to the next level only while it is below both that level and 10. For
        // example, finishing level 3 with 3 unlocked writes 4, and once it reaches 10 it never
        // rises further.
        if (PlayerPrefs.GetInt("UnlockedLevel") < (CurrentLevel + 1) && PlayerPrefs.GetInt("UnlockedLevel") < 10)
        {
            PlayerPrefs.SetInt("UnlockedLevel",CurrentLevel + 1);
            PlayerPrefs.Save();
        }
        GamePlayGraphics.SetActive(false);
        // Time.timeScale is still 1 here, so this delayed Invoke fires after one second.
        Invoke("ShowSuccessDialog", 1f);
	}
	
	public void ShowSuccessDialog()
	{
		// The IsSuccess guard makes repeated calls show the dialog and ads only once.
		if (!IsSuccess)
		{
			IsSuccess = true;
			GamePlayEnabled = false;
			AudioListener.pause = true;
			LevelCompleteDialogue.SetActive(true);
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.hideBanner();
                AdsManager.Instance.showBanner();
                AdsManager.Instance.ShowUnityAdmobHeyzap();
            }
            Time.timeScale = 0f;
		}
	}

	public void OnGameOver()
	{
		GamePlayEnabled = false;
        PlayerPrefs.Save();
		GamePlayGraphics.SetActive(false);
		Invoke ("ShowGameOverDialogue", 3f);
	}
	
	public void ShowGameOverDialogue()
	{
		// This is skipped if the level was already completed, so a late failure cannot replace the
		// success dialog; it runs at most once.
		if (!IsSuccess && !IsFailed)
		{
            AudioListener.pause = true;
			IsFailed = true;
			GameOverDialogue.SetActive(true);
			Time.timeScale = 0f;
            if (PlayerPrefs.GetInt("Removeads") == 0)
            {
                AdsManager.Instance.hideBanner();
                AdsManager.Instance.showBanner();
                AdsManager.Instance.showHeyzapUnity();
            }
        }
	}

    void CallAllNativeAdds()
    {
    }
    void DestroyAllNativeAdds()
    {
    }
}
