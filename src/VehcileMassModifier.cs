using UnityEngine;
using UnityEngine.SceneManagement;

public class VehcileMassModifier : MonoBehaviour
{
	public bool IsHeavier = false;
	int WetZones = 0;
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	private void OnTriggerEnter(Collider col)
	{
		if ((col.gameObject.tag.Contains("Water") || col.gameObject.tag.Equals("Mud")))
		{
			// ChangeTorqueValue runs once on entering wet ground and once on leaving the last of it.
			// Overlapping water and mud zones do not stack.
			WetZones++;
			if (!IsHeavier)
			{
				IsHeavier = true;
				GetComponent<car>().ChangeTorqueValue();
			}
		}
	}
	private void OnTriggerExit(Collider col)
	{
		if ((col.gameObject.tag.Contains("Water") || col.gameObject.tag.Equals("Mud")))
		{
			WetZones--;
			if (IsHeavier && WetZones == 0)
			{
				IsHeavier = false;
				GetComponent<car>().ChangeTorqueValue();
			}
		}
	}
}
