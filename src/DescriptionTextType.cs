/*
 * Types messages from allMessages into a UI Text one character at a time, starting start_After
 * seconds after Start. CallAgain cancels the running typing, clears the text and moves to the next
 * message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DescriptionTextType : MonoBehaviour {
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

    public float start_After;

	public float stopTimerTyperMsgEnd = 2f;


	void Start () {
        // currentMsg picks the first message to type and must be a valid index into allMessages.
        message = allMessages[currentMsg];
        Invoke("StartTyping", start_After);
	}

    void StartTyping ()
    {
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText ()
    {
        foreach (char letter in message.ToCharArray())
        {
            // textAdded holds every character shown so far, so each step writes the whole typed
            // prefix.
            textAdded += letter;
            AllTextRefugee.text = textAdded;
            yield return new WaitForSeconds (letterPause);
        }
    }
    
    /// <summary>
    /// Stops the typing under way and types the next message from the start.
    /// </summary>
    void CallAgain()
    {
        StopAllCoroutines();
        textAdded = "";
        // There is no wrap, so stepping past the last entry throws IndexOutOfRangeException.
        currentMsg++;
        message = allMessages[currentMsg];
        StartCoroutine(TypeText());
    }
}
