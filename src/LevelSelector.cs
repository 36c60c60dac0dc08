/*
 * Runs the level-select screen. Start unlocks one button per level up to UnlockedLevel and picks
 * one of two panels. Goto_Level_X stores the chosen level and opens the help dialog, and
 * GotoNextScene loads that level's scene. Escape reloads this scene from the help dialog, or
 * otherwise goes back one scene index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelector : MonoBehaviour
{
	public GameObject[] Locks;
	public Button[] ButtonsAll;
	public RectTransform RectMain;
	public GameObject LoadingSign;
    public GameObject panel1;
    public GameObject panel2;
    public GameObject OtherGUI;
    public GameObject HelpDialogue;
    public GameObject StartButton;
    public static bool InappLevel = false;
    bool IsPanel1 = true;
    void Start () 
	{
        Time.timeScale = 1;
        OtherGUI.SetActive(true);
        HelpDialogue.SetActive(false);
        RectMain.anchoredPosition = new Vector2(0, 0);
		// A missing UnlockedLevel reads as 0, so level 1 is always unlocked.
		if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
		{
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
		}
        PlayerPrefs.Save();
        // Once 7 or more levels are unlocked, the second panel opens first.
        if (PlayerPrefs.GetInt("UnlockedLevel") >= 7)
        {
            IsPanel1 = false;
            panel1.SetActive(false);
            panel2.SetActive(true);
        }
        else
        {
            IsPanel1 = true;
            panel1.SetActive(true);
            panel2.SetActive(false);
        }

		// Buttons are indexed from 0, so an UnlockedLevel of 3 opens indexes 0 to 2; Locks and
		// ButtonsAll need at least that many entries.
		for(int i = 0; i <PlayerPrefs.GetInt("UnlockedLevel"); i++)
		{
			Locks[i].SetActive(false);
			ButtonsAll[i].interactable = true;
		}
		LoadingSign.SetActive (false);
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.hideBanner();
            AdsManager.Instance.showBanner();
            AdsManager.Instance.ShowInterstitail();
        }
    }
	
	void Update ()
	{
        // When another script sets this static flag, the unlock loop reruns once with the current
        // UnlockedLevel and the flag is cleared.
        if (InappLevel)
        {
            InappLevel = false;
            for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevel"); i++)
            {
                print("Update Levels After Inapps");
                Locks[i].SetActive(false);
                ButtonsAll[i].interactable = true;
            }
        }
		if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (HelpDialogue.activeSelf)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else
            {
                AdsManager.Instance.showHeyzapUnity();
                Application.LoadLevel(Application.loadedLevel - 1);
            }
        }
        // The banner is hidden on every frame while the help dialog is open.
        if (HelpDialogue.activeSelf && PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.hideBanner();
        }
    }

	public void Goto_Level_X(int Target_Level)
	{
		if (Target_Level <= PlayerPrefs.GetInt ("UnlockedLevel"))
        {
            PlayerPrefs.SetInt ("level", Target_Level);
			PlayerPrefs.Save();
            panel1.SetActive(false);
            panel2.SetActive(false);
            OtherGUI.SetActive(false);
            HelpDialogue.SetActive(true);
		}
	}

	public void GotoNextScene()
	{
        StartButton.SetActive(false);
        LoadingSign.SetActive (true);
		// The scene is found by offset from this one: with this scene at index 2 and level 3,
		// index 5 loads.
		Application.LoadLevel(Application.loadedLevel + PlayerPrefs.GetInt("level"));
	}

	public void BackToMenu()
	{
        Application.LoadLevel(Application.loadedLevel - 1);
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.showHeyzapUnity();
        }
    }

	public void ChangePanel()
	{
		if (IsPanel1)
		{
			panel1.SetActive(false);
			panel2.SetActive(true);
		}
		else
		{
			panel1.SetActive(true);
			panel2.SetActive(false);
		}
		IsPanel1 = !IsPanel1;
	}
}
