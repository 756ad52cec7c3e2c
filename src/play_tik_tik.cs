/*
 * While play_tik_tik_sound is on, plays the AudioSource, unless it is still playing, in every frame
 * where any of objs is within a threshold distance of distance_from.
 */
using UnityEngine;

public class play_tik_tik : MonoBehaviour {

	public GameObject[] objs;
	public GameObject distance_from;
	public bool play_tik_tik_sound;
	public float min_distt_threshold;
	private AudioSource source;
	private int index;

	// Use this for initialization
	void Start () {
		play_tik_tik_sound = false;
		// The threshold is fixed at start from the layout: the distance to objs[0] plus 0.95. objs
		// must therefore not be empty.
		min_distt_threshold = Vector3.Distance (distance_from.transform.position, objs [0].transform.position);
		min_distt_threshold += 0.95f;
		source = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (play_tik_tik_sound) {
			for (int i=0; i<objs.Length; i++) {
				float dist = Vector3.Distance (distance_from.transform.position, objs [i].transform.position);
				if (dist < min_distt_threshold && !source.isPlaying) {
					source.Play ();
				}
			}
		}
	}
}
