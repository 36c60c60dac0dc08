/*
 * Shows HintTexture in a dialog box when the Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
public class HintScript : MonoBehaviour 
{
	public Text HintDialogueText;
	public GameObject HintDialogueBox;
	bool IsHintDisplaying;
	public string HintTexture;
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag.Equals("Player") && !IsHintDisplaying)
		{
			HintDialogueBox.SetActive(true);
			HintDialogueText.text = HintTexture;
			IsHintDisplaying  = true;
			// The box hides after 3.5 seconds, but the hint cannot reappear until 30 seconds after
			// it was shown.
			Invoke ("DisableBox", 3.5f);
			Invoke ("EnableDialogueAgain", 30f);
		}       
	}

	void DisableBox()
	{
		HintDialogueBox.SetActive (false);
	}

	void EnableDialogueAgain()
	{
		IsHintDisplaying = false;
	}
}
