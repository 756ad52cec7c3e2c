using UnityEngine;

public class play_anim_while_paused : MonoBehaviour {
	
	public string name;
	// Use this for initialization
	void Start () {
	
	// Keeps the last state's name, so an object with several clips advances only its last one.
	foreach(AnimationState state in GetComponent<Animation>())
		{
		name = state.name;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Steps a fixed 0.075 s per frame, so it animates when timeScale is 0, at a rate that
		// follows frame rate.
		GetComponent<Animation>()[name].time += 0.0750f;
	}
}
