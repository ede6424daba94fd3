/*
 * Draws on-screen buttons that switch the scene from the Typer-driven view to the canvas and
 * parking objects. Start turns Typer on, hides both objects and shows the first button. Either
 * button calls change, which hides Typer and shows the objects. On levels 3, 6, 8, 11, 13 and 15,
 * change also enables the Player's car controller and freezes its Rigidbody for one second. The
 * static Typer.Go flag decides whether the second button is drawn.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class Changetocanvas : MonoBehaviour {
	public GameObject canvas;
	public GameObject parking;
	public Typer type;
	public GUISkin guiskin;
	public bool buttonoff;
	public GameObject vehicals;
	// Use this for initialization
	void Start () {
		type.enabled = true;
		canvas.SetActive (false);
		parking.SetActive (false);
		buttonoff = true;
		// vehicals is only assigned here, on the same levels where change and Rigid use it.
		if (Application.loadedLevel == 3||Application.loadedLevel == 6||Application.loadedLevel == 8||Application.loadedLevel == 11||Application.loadedLevel == 13||Application.loadedLevel == 15) {
			vehicals = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void change(){
		if (Application.loadedLevel == 3||Application.loadedLevel == 6||Application.loadedLevel == 8||Application.loadedLevel == 11||Application.loadedLevel == 13||Application.loadedLevel == 15) {
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>().enabled = true;
			vehicals.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition|RigidbodyConstraints.FreezeRotation;
			// Rigid clears every constraint after one second, ending the freeze set just above.
			Invoke("Rigid",1);
		}
		Typer.Go = false;
		type.enabled = false;
		canvas.SetActive (true);
		parking.SetActive (true);
		
	}
	void Rigid(){
		vehicals.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
	}
	void OnGUI(){
		if (buttonoff == true) {
			if (GUI.Button (new Rect(Screen.width*0.85f,Screen.height*0.7f,Screen.width*0.13f,Screen.height*0.12f), "", guiskin.customStyles[1])){
				Invoke("change",0);
				buttonoff = false;
				Typer.Go = false;
			}
		}
		
		// While Typer.Go is true, the first button is switched off on each GUI pass; change resets
		// Typer.Go, which hides this button again.
		if (Typer.Go == true) {
			buttonoff = false;
			if (GUI.Button (new Rect(Screen.width*0.9f,Screen.height*0.85f,Screen.width*0.075f,Screen.height*0.12f), "", guiskin.customStyles[2])){
				Invoke("change",0);
			}
			
		}
		
		
		
	}
}
