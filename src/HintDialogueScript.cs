/*
 * Hides its GameObject at start and again whenever DeactivateThis is called.
 */
using UnityEngine;

public class HintDialogueScript : MonoBehaviour 
{
	void Start ()
	{
		this.gameObject.SetActive (false);
	}
	public void DeactivateThis()
	{
		this.gameObject.SetActive (false);
	}
}
