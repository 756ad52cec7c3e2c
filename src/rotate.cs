/*
 * Turns rotate_this every frame by x, y and z degrees per second, scaled by frame time.
 */
using UnityEngine;

public class rotate : MonoBehaviour {

    public int x, y, z;
    public GameObject rotate_this;

    void Update()
    {
        rotate_this.transform.Rotate(x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
    }
}
