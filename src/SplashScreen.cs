/*
 * Loads the next scene in build order asynchronously and shows the load's progress on a slider,
 * then removes itself once loading is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class SplashScreen : MonoBehaviour
{
	public Slider loadingSlider;
	private AsyncOperation loading;
    // Start is called before the first frame update
    void Start()
    {
		// Because this object survives the scene change, Update can keep polling the load until it
		// finishes.
		DontDestroyOnLoad(gameObject);
		StartCoroutine("LoadNextLevel");
		StartApp.StartAppWrapper.showSplash();
    }

	void Update()
	{
		if (loading != null)
		{ 
			loadingSlider.value = loading.progress;
			if (loading.isDone )
			{
				Time.timeScale = 1f;
				DestroyImmediate(gameObject);
			}
		}
	}
	IEnumerator LoadNextLevel()
	{
		loading = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
		yield return new WaitForSeconds(0.01f);
	}



}
