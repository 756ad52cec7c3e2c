/*
 * Once, 80 to 149 seconds after Start, spawns prefeb 20 to 40 waypoints ahead of the player in a
 * random lane. It sits one unit above the waypoint with zero rotation.
 */
using UnityEngine;

public class revive_chance : MonoBehaviour
{
    public GameObject prefeb;
    public GameObject waypoint_parent;
    public GameObject player;

    GameObject obj;
    Transform pos;
    float z_pos;
    int timer;

    void Start()
    {
        timer = Random.Range(80, 150);
        Invoke("gen", timer);
    }

    void gen()
    {
        int i = player.GetComponent<hoMove>().currentPoint;
        i += Random.Range(20, 41);
        // The modulo keeps the index inside the waypoint children and wraps from the last one back
        // to the first.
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
        obj = Instantiate(prefeb);
        obj.transform.position = new Vector3(pos.transform.position.x, pos.transform.position.y + 1, pos.transform.position.z - z_pos);
        obj.transform.eulerAngles = Vector3.zero;
    }
}
