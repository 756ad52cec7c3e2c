/*
 * Keeps spawning prefeb_to_generate at random gaps, 20 to 40 waypoints ahead of the player and in
 * one of three lanes. gen_prefeb re-arms its own Invoke after each spawn, so the loop runs for as
 * long as the object exists.
 */
using UnityEngine;

public class prefeb_generator : MonoBehaviour {

    public GameObject waypoint_parent;
    GameObject obj;
    public GameObject prefeb_to_generate;
    int timer;
    float z_pos;
    Transform pos;
    public GameObject player;

    public int min_time, max_time;
    public float y_pos_to_add;

	void Start () {
        // The integer Random.Range leaves out max_time, so the wait is min_time to max_time-1
        // whole seconds.
        timer = Random.Range(min_time, max_time);
        Invoke("gen_prefeb", timer);
    }

    void gen_prefeb()
    {
        int i = player.GetComponent<hoMove>().currentPoint;
        i += Random.Range(20, 41);
        // Wraps past the end of the waypoint list. For example, currentPoint 90 plus 25 with 100
        // waypoints gives index 15.
        i %= waypoint_parent.transform.childCount;

        pos = waypoint_parent.transform.GetChild(i).transform;
        i = Random.Range(0, 3);
        if (i == 0)
        {
            z_pos = -14.5f;
        }
        else if (i == 1)
        {
            z_pos = 0;
        }
        else
        {
            z_pos = 14.5f;
        }
        obj = Instantiate(prefeb_to_generate);
        // z_pos is subtracted from the waypoint's z to choose the lane, and the prefab takes the
        // waypoint's rotation.
        obj.transform.position = new Vector3(pos.transform.position.x, pos.transform.position.y + y_pos_to_add, pos.transform.position.z - z_pos);
        obj.transform.eulerAngles = pos.eulerAngles;
        timer = Random.Range(min_time, max_time);
        Invoke("gen_prefeb", timer);


    }
}
