/*
 * Types one of allMessages into a Text one character at a time. Two seconds after the last
 * character it clears the text and tells rotate_wheel to hide its overlay image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class animated_text : MonoBehaviour {

	public string message;
	public string[] allMessages;
	public int currentMsg;
	public string textAdded;
	public Text AllTextRefugee;
	public GameObject TypingSoundGO;
	public float letterPause;
	public GameObject[] descSounds;
	public float[] descStopTimer;
	public GameObject BGMusicGO;
	public float stopTimerTyperMsgEnd=2f;
	public float start_After;

	public GameObject rotating_wheel;
	void Start () {

	}

	
	public void StartTyping(int index)
	{
		AllTextRefugee.text=string.Empty;
		message=string.Empty;
		textAdded=string.Empty;
		// index must lie within allMessages; daily_deals_wins passes the prize index here.
		message=allMessages[index];
		StartCoroutine(TypeText());

	}

	IEnumerator TypeText () {

		foreach (char letter in message.ToCharArray()) {
			textAdded = textAdded + letter;
			AllTextRefugee.text = textAdded;
			// For example, a 20-letter message at letterPause 0.05 takes 1 s to type.
			yield return new WaitForSeconds (letterPause);
		}

		Invoke("out_of_corotine", 2f);
		
	}

	void out_of_corotine()
	{
		AllTextRefugee.text = string.Empty;
		message = string.Empty;
		textAdded = string.Empty;

		rotating_wheel.GetComponent<rotate_wheel> ().de_activate_transparent_image ();
	}
}
