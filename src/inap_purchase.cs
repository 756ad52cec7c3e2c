/*
 * Shows the purchase canvas on the first frame after activation; back or Escape hides it, returns
 * to prev_cat and clears the flag so that reopening shows the canvas again.
 */
using UnityEngine;

public class inap_purchase : MonoBehaviour {

	public GameObject prev_cat;
	public GameObject inap_canvas_cat;
	
	bool initilizer = false;
	
	void start()
	{
		inap_canvas_cat.SetActive(true);
	}
	
	void Update()
	{
		if(!initilizer)
		{
			initilizer = true;
			start();
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			back();
		}
	}
	
	public void back(){
		initilizer = false;
		inap_canvas_cat.SetActive(false);
		this.gameObject.SetActive(false);
		prev_cat.SetActive(true);
	}
}
