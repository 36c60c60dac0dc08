/*
 * Runs the main menu. Each time the scene loads, it resets time and sound. Escape toggles an exit
 * box, Play loads the next scene, and Sound flips the sound setting between 1 and 0. Ads are
 * requested only while Removeads is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuCanvasScript : MonoBehaviour 
{
	public GameObject MainMenuPanel;
	public GameObject Exit_box;
	public GameObject soundOn;
	public GameObject soundOff;
    public GameObject LoadingSign;
	void Awake()
	{
        Time.timeScale = 1;
        // Sound is switched on at every load of this scene, whatever was saved before; soundOff is
        // the button shown while sound is on.
        PlayerPrefs.SetInt("sound",1);
        soundOff.SetActive(true);
        soundOn.SetActive(false);
        LoadingSign.SetActive(false);
        AudioListener.pause = false;
        PlayerPrefs.SetInt("CarDesign", 1);
    }

	void Start()
	{
        Time.timeScale = 1;
        MainMenuPanel.SetActive(true);
		Exit_box.SetActive (false);
        // On first run the unset first flag reads 0, so Removeads is written as 0 once and saved.
        if (PlayerPrefs.GetInt("first") == 0)
        {
            PlayerPrefs.SetInt("first", 1);
            PlayerPrefs.SetInt("Removeads", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.Instance.hideBanner();
            AdsManager.Instance.showBanner();
            AdsManager.Instance.ShowInterstitail();
        }
    }

	void Update()
	{
        //If The Escape Key Is Pressed
        if (Input.GetKeyUp(KeyCode.Escape))
        { 
            //if exit menu isn't currently activated
            if (!Exit_box.activeSelf)
            {
                Exit_box.SetActive(true);
                MainMenuPanel.SetActive(false);
                print("Some");
                if (PlayerPrefs.GetInt("Removeads") == 0)
                {
                    AdsManager.Instance.showHeyzapUnity();
                }
            }
            else//if exit menu is currently activated
            {
                MainMenuPanel.SetActive(true);
                Exit_box.SetActive(false);

            }     
        }
    }

	public void Play()
	{
		MainMenuPanel.SetActive(false);
        LoadingSign.SetActive (true);
		// Loads the scene at the next build index.
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void GoBackToMenu()
	{
		MainMenuPanel.SetActive(true);
	}

	public void Share()
	{
		// Passes a title and a store link to SocialNetworks.ShareURL.
		SocialNetworks.ShareURL ("Offroad Jeep 4x4 Simulator", "https://apps.example/details?id=com.example.offroad.jeep.simulator");
	}
	
	public void More()
	{
		Application.OpenURL("https://apps.example/developer?id=Example%20Studio&hl=en");
	}

	public void Sound()
	{
		// Each press flips sound between 1 and 0, pausing or resuming audio, swapping the two
		// buttons and saving at once.
		if (PlayerPrefs.GetInt ("sound") == 1) 
		{
			AudioListener.pause = true;
			soundOff.SetActive(false);
			soundOn.SetActive(true);
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
		}
		else
		{
			AudioListener.pause = false;
			soundOff.SetActive(true);
			soundOn.SetActive(false);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.Save();
        }
	}

	public void ExitYes()
	{
		Exit_box.SetActive(false);
		// The box is hidden first; Application.Quit has no effect in the editor.
		Application.Quit ();
	}

	public void ExitNo()
	{
		Exit_box.SetActive(false);
		MainMenuPanel.SetActive(true);
	}
}
