/*
 * Drives a row of health patch objects and a particle effect. Each health loss hides the next
 * patch in array order and shows the particles for three seconds, while gains and resets turn
 * patches back on. patch_num counts the hidden patches and is also the index of the next one to
 * hide.
 */
using UnityEngine;

public class deaactive_health_patch : MonoBehaviour {
	
	int patch_num;
	public GameObject[] patches;
	public GameObject particles;

	/// <summary>
	/// Vertical offset added to the particles' anchored position each time a pending hide is
	/// cancelled or the particles are hidden.
	/// </summary>
	public float move_particles_along_y;
	// Use this for initialization
	void Start () {
		patch_num = 0;
	}

	public void dec_health_by_one(){
		patches[patch_num].SetActive(false);
		patch_num++;

		// If the particles are still showing, their pending hide is cancelled so that only the new
		// 3 second timer hides them.
		if(particles.activeInHierarchy){
			cancel_invoke();
		}
		particles.SetActive(true);
		Invoke("deactive_particle",3);
	}

	public void dec_health_complete(){
		for(int i = 0;i<patches.Length;i++){
			patches[i].SetActive(false);
		}
		if(particles.activeInHierarchy){
			cancel_invoke();
		}
		particles.SetActive(true);
		Invoke("deactive_particle",3);
	}

	void cancel_invoke(){
		CancelInvoke("deactive_particle");
		particles.GetComponent<RectTransform>().anchoredPosition = new Vector2 (particles.GetComponent<RectTransform>().anchoredPosition.x, particles.GetComponent<RectTransform>().anchoredPosition.y+move_particles_along_y);
	}
	void deactive_particle(){
		particles.SetActive(false);
				particles.GetComponent<RectTransform>().anchoredPosition = new Vector2 (particles.GetComponent<RectTransform>().anchoredPosition.x, particles.GetComponent<RectTransform>().anchoredPosition.y+move_particles_along_y);

	}

	public void inc_health(){
		// The guard keeps patch_num at zero or above; the patch shown again is the one hidden most
		// recently.
		if(patch_num>0){
		patch_num--;
		patches[patch_num].SetActive(true);
		}

	}
public void reset_health(){
			patch_num = 0;
		for(int i = 0;i<patches.Length;i++){
			patches[i].SetActive(true);
		}
				// Puts the particles back at a fixed y of -46, undoing the offsets added by
				// earlier hides.
				particles.GetComponent<RectTransform>().anchoredPosition = new Vector2 (particles.GetComponent<RectTransform>().anchoredPosition.x, -46);
}
}
