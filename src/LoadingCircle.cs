using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the circle at 0.3 per second, so it is full after about 3.3 s, matching the 3 s scene-load
/// delay.
/// </summary>
public class LoadingCircle : MonoBehaviour {

	public Image circularSilder;
	float loadingTime;
	float temploadingtime;
	// Use this for initialization
	void Start () {
		circularSilder.fillAmount = 0;
		circularSilder.enabled = true;
		temploadingtime = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(circularSilder.enabled)
		{
			loadingTime+=Time.deltaTime;
			// fillAmount is clamped to 1 by the Image, so further growth past full has no visible
			// effect.
			temploadingtime = loadingTime*0.3f;
			circularSilder.fillAmount = temploadingtime;
		}
	}
}
