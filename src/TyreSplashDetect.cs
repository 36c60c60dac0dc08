/*
 * Shows water or mud splash effects while the tyre is inside a trigger with that tag and
 * car.VehicleSpeedValue is above 1. It also swaps the tyre's second material between muddy and
 * plain after a delay. Entering mud schedules the muddy swap, and entering water schedules the
 * cleaning; each swap records the new state in isMuddyTyre.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TyreSplashDetect : MonoBehaviour
{
	public GameObject WaterSplash;
	public GameObject MudSplash;
	public Renderer TyreRenderer;
	public Material PlainTyreMaterial;
	public Material MuddyTyreMaterial;
	private bool isMuddyTyre = false;
	private bool IsWaterSplash = false;
	private bool IsMudSplash = false;
	public Material[] TyreMaterial;

	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		TyreRenderer.materials[1] = MuddyTyreMaterial;
		// The splash objects are set every frame, so a tyre that stops inside a zone hides the
		// effect until its speed goes above 1 again.
		if (IsWaterSplash &&car.VehicleSpeedValue >1)
		{
			WaterSplash.SetActive(true);
		
		}
		else	
			WaterSplash.SetActive(false);
			
		if (IsMudSplash && car.VehicleSpeedValue > 1)
		{
			MudSplash.SetActive(true);

		}
		else
			MudSplash.SetActive(false);

	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag.Equals("Water"))
		{
			IsWaterSplash = true;
			if (isMuddyTyre)
			{
				Invoke("CleanMuddyTyres", 1.5f);
			}
		}
		if (col.gameObject.tag.Equals("Mud"))
		{
			IsMudSplash = true;
			if (!isMuddyTyre)
			{
				Invoke("MakeTyreMuddy", 0.5f);
			}
		}
	}
	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag.Equals("Water"))
		{
			IsWaterSplash = false;
			 
		}
		if (col.gameObject.tag.Equals("Mud"))
		{
			IsMudSplash = false;

		}
	
	}

	void MakeTyreMuddy()
	{
		// Renderer.materials returns a copy, so the changed slot only shows once the array is
		// assigned back.
		TyreMaterial = TyreRenderer.materials;
		TyreMaterial[1] = MuddyTyreMaterial;
		TyreRenderer.materials = TyreMaterial;
		isMuddyTyre = true;
	}
	void CleanMuddyTyres()
	{
		TyreMaterial = TyreRenderer.materials;
		TyreMaterial[1] = PlainTyreMaterial;
		TyreRenderer.materials = TyreMaterial;
		isMuddyTyre = false;
	}



}
