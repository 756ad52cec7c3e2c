using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the image to opaque black, then switches from the intro to gameplay.
/// </summary>
public class fadin : MonoBehaviour {
	float a;
	public float change;

	public GameObject intro_level_switch_obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	a = gameObject.GetComponent<Image>().color.a;
	if(a<1){
		a+= change*Time.deltaTime;
	}else{
		// Called every frame once alpha reaches 1, so Swtich_play_intro repeats until this object
		// is disabled.
		Load();
	}
	
	gameObject.GetComponent<Image>().color = new Color (0,0,0,a);
	}
	
	void Load(){
	
	intro_level_switch_obj.GetComponent<handle_intro_and_play>().Swtich_play_intro();
	}
}
