/*
 * Loads the "menu" scene timer seconds after Start; load_again loads "bef_menu" when another
 * script or a button calls it.
 */
using UnityEngine;

public class load_menu : MonoBehaviour {

    public float timer;

	void Start () 
    {
        Invoke("load_menu_function", timer);
	}
	
	void load_menu_function()
    {
        Application.LoadLevel("menu");
	}

    public void load_again()
    {
        Application.LoadLevel("bef_menu");
       
    }
}
