/*
 * Reports reaching a Goal trigger or a LevelFailed trigger to the scene's CanvasController, which
 * is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleCollsion : MonoBehaviour
{
	public CanvasController MainCanvas;
    void Start()
    {
		MainCanvas = FindObjectOfType<CanvasController>();
    }


    void Update()
    {
        
    }
	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals("Goal"))
		{
			MainCanvas.OnLevelComplete();
		}

		if (col.gameObject.tag.Equals("LevelFailed"))
		{
			MainCanvas.OnGameOver();
				
		}
	}
}
