/*
 * Fades a full-screen BlackTexture from opaque to clear while audio stays paused. Start launches
 * the Fade coroutine, and OnGUI draws with the alpha that Fade lowers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CameraFade : MonoBehaviour {
	Image image;
	public Texture2D BlackTexture;
	Color guiColor;
	void Start()
	{
		AudioListener.pause = true;
		guiColor = Color.black;
		guiColor.a = 1;
		image = GetComponent<Image> ();
		
		StartCoroutine (Fade ());
	}
	
    void OnGUI()
    {
        //draw texture
        //changes texture's alpha value
		GUI.color = guiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackTexture);
    }
	
	IEnumerator Fade()
	{
		//wait before becomes visible
		yield return new WaitForSeconds (0.25f);
        do
        {
            // Dividing by 5 makes alpha fall from 1 to 0 in about five seconds.
            guiColor.a -= Time.deltaTime/5;
            yield return null;
        }
        while (guiColor.a >0);

        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
	}
}
