using UnityEngine;
using UnityEngine.UI;
public class Damage : MonoBehaviour {
	public Slider slide;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnCollisionEnter (Collision collision){
		if (collision.gameObject) {
			// Every contact takes 0.1; on a 0–1 slider, ten hits empty it.
			slide.value-=0.1f;
			Handheld.Vibrate();
			
		}
	}
}
