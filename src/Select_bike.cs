/*
 * Spawns a heavy bike rider in the lane given by the digit that ends the parent object's name. Its
 * bike and rider meshes get shared materials with randomly picked textures. invoked_func runs the
 * same setup again five seconds later.
 */
using UnityEngine;

public class Select_bike : MonoBehaviour {
	public GameObject heavy;
	public Texture[] bike;
	public Texture[] biker;
	public int track_num;
	public Material bike_mat;
	public Material biker_mat;
	// Use this for initialization
	public  void Start () {
		// Takes the last character of the parent's name and subtracts the code of '0', so a parent
		// ending in '2' gives 50 - 48 = 2.
		track_num = gameObject.transform.parent.name [gameObject.transform.parent.name.Length-1];
		track_num -= 48;
		heavy.SetActive(false);
		// Integer Random.Range excludes its max, so this yields 0 and the branch below runs every
		// time.
		int temp = UnityEngine.Random.Range (0, 1);
		if (temp == 0) {
			heavy.SetActive (true);
			// Picks bike texture index 5 to 9, so bike needs at least ten entries; biker is
			// indexed 0 to 9 below.
			temp = UnityEngine.Random.Range (5, 10);
			GameObject.Find(gameObject.transform.parent.gameObject.name+"/"+gameObject.transform.name+"/"+heavy.transform.name+"/heavy/bike_crb").GetComponent<Renderer>().material = bike_mat;
			GameObject.Find(gameObject.transform.parent.gameObject.name+"/"+gameObject.transform.name+"/"+heavy.transform.name+"/heavy/bike_crb").GetComponent<Renderer>().material.mainTexture = bike [temp];

			temp = UnityEngine.Random.Range (0, 10);
			heavy.GetComponent<Show_turning_heavy> ().enabled = true;
			GameObject.Find(gameObject.transform.parent.gameObject.name+"/"+gameObject.transform.name+"/"+heavy.transform.name+"/heavy/biker-v3").GetComponent<Renderer>().material=biker_mat;
			GameObject.Find(gameObject.transform.parent.gameObject.name+"/"+gameObject.transform.name+"/"+heavy.transform.name+"/heavy/biker-v3").GetComponent<Renderer>().material.mainTexture = biker [temp];
			// Track 1 maps to x -14.5 and track 2 to 0; any other value, including a name that
			// ends in a non-digit, uses 14.5.
			if (track_num == 1) {
				heavy.transform.localPosition = new Vector3(-14.50f,-0.15f,0);
			} else if (track_num == 2) {
				heavy.transform.localPosition = new Vector3(0f,-0.15f,0);
			} else {
				heavy.transform.localPosition = new Vector3(14.50f,-0.15f,0);
			}
		}
}
	
	public void invoked_func()
	{
		Invoke ("Start", 5f);
	}
}
