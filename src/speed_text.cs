/*
 * Shows the hoMove speed of this object as a whole number in a UI Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class speed_text : MonoBehaviour {

    public Text speed_textfield;
    int speed;
    hoMove hm;
   
    void Start () {
        hm = gameObject.GetComponent<hoMove>();
    }
    
    void Update()
    {
        // The cast truncates toward zero, so 59.9 shows as 59.
        speed = (int)hm.speed;
        speed_textfield.text = "" + speed;
    }
}
