/*
 * Drains fuel each second and shows it as the image fill; below zero it tells the player
 * controller, makes the child collider solid and disables itself.
 */
using UnityEngine;


public class fueling : MonoBehaviour {
	
	public UnityEngine.UI.Image fuel_image;
	public float fuel_amount;
	public float fuel_consuption;

	void Start () {
		fuel_amount=1.0f;
	}
	
	void Update () {
		
		fuel_amount-=fuel_consuption*Time.deltaTime;
		if(fuel_amount<0)
		{
			GameObject.FindWithTag("Player").GetComponent<player_speed_and_bend>().out_of_fuel();
			gameObject.transform.GetChild(0).GetComponent<BoxCollider>().isTrigger=false;
			gameObject.GetComponent<fueling>().enabled=false;
		}

		fuel_image.fillAmount=fuel_amount;
	}
}
