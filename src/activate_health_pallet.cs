/*
 * Activates one pallet at startup by the saved Health value (default 6): 10 picks index 2, 8 picks
 * index 1, anything else index 0.
 */
using UnityEngine;

public class activate_health_pallet : MonoBehaviour {
	public GameObject[] pallet;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("Health",6) == 10){
			pallet[2].SetActive(true);
		}else if(PlayerPrefs.GetInt("Health",6) == 8){
			pallet[1].SetActive(true);
		}else{
			pallet[0].SetActive(true);
		}
	}
}
