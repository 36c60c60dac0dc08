/*
 * Types autostring into txtaree one character every 0.1 seconds, adding to any text already there;
 * the default string of 41 characters takes about 4.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class autotest : MonoBehaviour
{
	public Text txtaree = null;
	public string autostring = "hello this is my auto string example hare";
    // Start is called before the first frame update
    void Start()
    {
		StartCoroutine("autostringfn");
    }
	IEnumerator autostringfn()
	{
		foreach (var letter in autostring)
		{
			txtaree.text +=letter;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
