/*
 * Destroys this object once the player has come within 30 units and then moved beyond 30 again,
 * that is after passing it.
 */
using UnityEngine;

public class crossed_by_player : MonoBehaviour {

	public GameObject player;

	private bool flag;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		flag = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Vector3.Distance (transform.position, player.transform.position) <= 30) {
			flag = true;
		} else if (flag) {
			Destroy(gameObject);	
		}
	}
}
