/*
 * Activates only the level object picked by the saved level number, then enables
 * GamePlayController.
 */
using UnityEngine;

public class GameModeSelection : MonoBehaviour
{
	public GameObject[] LevelObjects;
    public GameObject[] Players;

    public int sample;
    public bool IsTesting;
    int CurrentLevel;
	void Start () 
	{
        IsTesting = false;
        if (IsTesting)
        {
            PlayerPrefs.SetInt("level", sample);
        }
        CurrentLevel = PlayerPrefs.GetInt("level");
        for (int i = 0; i < LevelObjects.Length; i++)
		{
			// Levels are numbered from 1, so level 2 keeps index 1 active; every other level and
			// its Player are deactivated.
			if (i != (CurrentLevel - 1))
			{
				LevelObjects[i].SetActive(false);
				Players[i].SetActive(false);
			}
			else
			{
				LevelObjects[i].SetActive(true);
			}
		}
		this.GetComponent<GamePlayController> ().enabled = true;
	}
	
	void Update () 
	{
	
	}
}
