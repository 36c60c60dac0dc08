using UnityEngine;
using UnityEngine.SceneManagement;

public class VehcileMassModifier : MonoBehaviour
{
	public bool IsHeavier = false;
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
			// ChangeTorqueValue runs once on entering wet ground and once on leaving it.
			// Overlapping water and mud zones do not stack.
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
			if (IsHeavier)
			{
				IsHeavier = false;
				GetComponent<car>().ChangeTorqueValue();
			}
		}
	}
}
