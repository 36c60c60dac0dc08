/*
 * Opens the gate when a collider whose tag contains Player enters this trigger and closes it on
 * exit, setting the Animator's OpenGate flag and playing the attached sound half a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class BarrierScript : MonoBehaviour
{
	public BarrierScript()
	{

	}
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
	private void OnTriggerEnter(Collider col)
	{
		// Checking OpenGate first stops repeated entries from replaying the sound while the gate
		// is already open.
		if(col.gameObject.tag.Contains("Player") && !GetComponent<Animator>().GetBool("OpenGate"))
		{
			print("open");
			GetComponent<Animator>().SetBool("OpenGate", true);
			GetComponent<AudioSource>().PlayDelayed(0.5f);
		}
	}
	private void OnTriggerExit(Collider col2)
	{
		print("close");
		if (col2.gameObject.tag.Contains("Player") && GetComponent<Animator>().GetBool("OpenGate"))
		{
			GetComponent<Animator>().SetBool("OpenGate", false);
			GetComponent<AudioSource>().PlayDelayed(0.5f);
		}
	}
}
