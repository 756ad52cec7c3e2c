/*
 * Marks one random entry of expected_wave_point by renaming it "w". set_new_wave_point renames
 * that one back to "Waypoint" and marks a new random pick, which may be the same entry.
 */
using UnityEngine;

public class activate_waving_waypoint : MonoBehaviour {
	public GameObject[] expected_wave_point;
	private int temp;
	// Use this for initialization
	void Start () {
		temp = UnityEngine.Random.Range (0, expected_wave_point.Length);
		expected_wave_point [temp].gameObject.name = "w";
	}

	public void set_new_wave_point()
	{
		expected_wave_point[temp].gameObject.name = "Waypoint";
		temp = UnityEngine.Random.Range (0, expected_wave_point.Length);
		expected_wave_point[temp].gameObject.name = "w";

	}
}
