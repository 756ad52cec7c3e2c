/*
 * Shows one of two fuel objects, picked at random, 10 s after start when enable_fuel is set.
 * generate hides both first, and instance is set once Start has run.
 */
using UnityEngine;

public class fuel_generation : MonoBehaviour {

	public GameObject fuel_1;
	public GameObject fuel_2;

	public bool enable_fuel=false;

	public static fuel_generation instance;

	void Start () {


		instance=this;


		if(enable_fuel)
		Invoke("generate",10f);
	}

	public void generate()
	{
		fuel_1.SetActive (false);
		fuel_2.SetActive (false);

		int rand=Random.Range(0,2);

		if(rand==0)
			fuel_1.SetActive (true);		
		else
			fuel_2.SetActive (true);
	}
}
