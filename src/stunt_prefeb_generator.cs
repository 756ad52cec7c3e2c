/*
 * Instantiates prefeb_to_generate at a randomly chosen generation point, in a random one of three
 * lanes, raised by y_pos_to_add and turned to the point's rotation. With is_multiple_stunts it
 * makes five copies: one at once and one each at 1, 5, 8 and 10 seconds. reset_position reuses the
 * last spawned object instead of making a new one.
 */
using UnityEngine;

public class stunt_prefeb_generator : MonoBehaviour
{
    public Transform[] target_generation_points;
    public GameObject prefeb_to_generate;
    public float y_pos_to_add;
    int temp;
    float z_pos;
    /// <summary>
    /// Holds only the most recent spawn, so reset_position moves only that copy.
    /// </summary>
    GameObject obj_generated;
    Transform position_to_set;

    public bool is_multiple_stunts;

    void Start()
    {
        if (is_multiple_stunts)
        {
            instantiate_stunts();
            Invoke("instantiate_stunts", 1);
            Invoke("instantiate_stunts", 5);
            Invoke("instantiate_stunts", 8);
            Invoke("instantiate_stunts", 10);
        }
        else
        {
            instantiate_stunts();
        }
    }

    void instantiate_stunts()
    {
        temp = Random.Range(0, target_generation_points.Length);
        position_to_set = target_generation_points[temp];
        temp = Random.Range(0, 3);
        if (temp == 0)
        {
            z_pos = -14.5f;
        }
        else if (temp == 1)
        {
            z_pos = 0;
        }
        else
        {
            z_pos = 14.5f;
        }
        obj_generated = Instantiate(prefeb_to_generate);
        // Lane offsets of -14.5, 0 and 14.5 are subtracted from the point's z.
        obj_generated.transform.position = new Vector3(position_to_set.position.x, position_to_set.position.y + y_pos_to_add, position_to_set.position.z - z_pos);
        obj_generated.transform.eulerAngles = position_to_set.eulerAngles;
    }

    public void reset_position()
    {
        // The object is reactivated before it moves to a newly drawn point and lane.
        obj_generated.SetActive(true);
        temp = Random.Range(0, target_generation_points.Length);
        position_to_set = target_generation_points[temp];
        temp = Random.Range(0, 3);
        if (temp == 0)
        {
            z_pos = -14.5f;
        }
        else if (temp == 1)
        {
            z_pos = 0;
        }
        else
        {
            z_pos = 14.5f;
        }
        obj_generated.transform.position = new Vector3(position_to_set.position.x, position_to_set.position.y + y_pos_to_add, position_to_set.position.z - z_pos);
        obj_generated.transform.eulerAngles = position_to_set.eulerAngles;
    }
}
