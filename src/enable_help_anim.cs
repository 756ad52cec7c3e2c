/*
 * Lets both help Animators run for 4.5 seconds after start, then stops them.
 */
using UnityEngine;

public class enable_help_anim : MonoBehaviour {

	public Animator anim1;
	public Animator anim2;

	// Use this for initialization
	void Start () {

		anim1.enabled = true;
		anim2.enabled = true;


		Invoke("disable_this",4.5f);
	}

	void disable_this()
	{
		anim1.enabled=false;
		anim2.enabled=false;
	}
}
