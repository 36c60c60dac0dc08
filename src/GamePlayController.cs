/*
 * Each frame, copies car's temperature and speed into the UI and reports a game over to MainCanvas
 * once temperature reaches 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	public static int RequiredTargets;
	public CanvasController MainCanvas;
	public GameObject MainPlayer;
	public static GameObject[] Targets;
	public static bool isSuccess;
	public static bool isFailed;
	public Slider VehicleTemperature;
	public Text SpeedDial;
	
	void Start () 
	{
		isSuccess = false;
		isFailed = false;
		MainPlayer = GameObject.FindGameObjectWithTag ("Player");
	}
	
	void Update () 
	{
		VehicleTemperature.value = car.VehicleTemperature;
		
		// isFailed stops OnGameOver being called again on later frames.
		if (!isFailed && car.VehicleTemperature >= 100)
		{
			isFailed = true;
			MainCanvas.OnGameOver ();
		}

		// The player's warning sound plays from 80 up to failure and stops once the game is
		// failed.
		if (!isFailed && car.VehicleTemperature >= 80)
		{
			MainPlayer.GetComponent<AudioSource>().enabled = true;
		}
		else
		{
			MainPlayer.GetComponent<AudioSource>().enabled = false;
		}
		SpeedDial.text = car.VehicleSpeedValue.ToString ();
	}
}
