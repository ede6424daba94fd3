/*
 * Runs one level's win and lose flow, polled each frame. Update checks the slider, the
 * HpController health and count, Trigger2.fail and a 250-second countdown, then schedules cleared
 * or failed through Invoke. Those two methods block each other through the active state of their
 * panels and share one ad flag. The button handlers reset the time scale, the timer and the static
 * counters before a scene load, and OnGUI draws the remaining time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gameplay : MonoBehaviour
{	
	public GameObject pause, clearlevel, failedlevel;

	/// <summary>
	/// Set by clearpoint and cleared back to false in cleared; other classes can read it because it
	/// is static.
	/// </summary>
	public static bool clearedpointflow;

	public Slider slide;

	public AudioClip sound;
	public AudioClip soundoftimer;
	
	public float myTimer;
	private int minutes, seconds, fraction;

	public string textTime;
	private bool isInMyTimer;
	
	public GUISkin guiskin;
	/// <summary>
	/// Static latch that lets clearpoint raise clearedpointflow only once; the resume, restart,
	/// menu and next buttons set it to true again.
	/// </summary>
	public static bool clearedpoint = true;

	/// <summary>
	/// FailAd is shared by cleared and failed, so only the first of the two to run shows an ad in a
	/// scene.
	/// </summary>
	bool FailAd = true, clearAd;


	public GameObject Suspensesound;
	int index;

	private bool pauseAd;

	void Start () 
	{
		index = SceneManager.GetActiveScene().buildIndex;
		isInMyTimer = true;
		Suspensesound.SetActive(false);
		pause.SetActive(false);
		clearlevel.SetActive(false);
		failedlevel.SetActive(false);
		minutes = 0; seconds = 0; fraction = 0;
		myTimer = 250;
	}

	void Update () 
	{
		
		// Invoke is scheduled again on every frame while the slider stays at or below zero; failed
		// limits the ad to one showing through FailAd.
		if (slide.value <= 0f)
		{
			Invoke ("failed", 1f);
		}

		if (Application.loadedLevel == 2 || Application.loadedLevel == 4 || Application.loadedLevel == 10 || Application.loadedLevel == 12)

		{
			// Each level needs Temphealth of at least 1.04 plus a minimum HpController.count. That
			// minimum is 2 here, none on level 3, 4 on levels 5 and 14, 1 on levels 6, 11, 13 and
			// 15, 2 on level 7, 0 on level 8 and 3 on level 9.
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 2)
			{

				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;

			}
		}

		if (Application.loadedLevel == 3 )

		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f)
			{
				
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}
	
//Level-5	
		if (Application.loadedLevel == 5 || Application.loadedLevel ==14)
			
		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 4)
			{
				
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}
		
//Level - 6	
		if (Application.loadedLevel == 6 || Application.loadedLevel == 11 || Application.loadedLevel == 13|| Application.loadedLevel == 15)
		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 1)
			{
			
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}
		
		//Level - 7
		
		if (Application.loadedLevel == 7)
		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 2)
			{
				
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}
		
		    			//Level - 8
		
		if (Application.loadedLevel == 8)
		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 0)
			{
				
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}

//Level - 9
		
		if (Application.loadedLevel == 9)
		{
			if (FindObjectOfType<HpController>().GetComponent<HpController>().Temphealth >= 1.04f && HpController.count >= 3)
			{
				
				Invoke ("clearpoint", 0f);
				Invoke ("cleared", 1f);
				isInMyTimer = false;
				
			}
		}

		
		
		if (Trigger2.fail == true)
		{
			Invoke ("failed", 1f);
			// Clearing the static flag right away keeps one failure signal from being scheduled
			// again on later frames.
			Trigger2.fail = false;
		}

		// The countdown reads Time.deltaTime, so it stops while pause_button holds timeScale at 0,
		// and it stops once the level is cleared or failed.
		if (isInMyTimer)
			myTimer -= Time.deltaTime;
		// The cast applies before the division. For myTimer = 125.37, minutes is 2, seconds is 5
		// and fraction is 12537 % 100 = 37, which shows as 02:05:37.
		minutes = (int)myTimer / 60;
		seconds = (int)myTimer % 60;
		fraction = (int)(myTimer * 100) % 100;
		if (myTimer <= 0f)
		{
			Invoke ("failed", 1f);
			isInMyTimer = false;
			// Clamping to zero keeps negative values out of the display.
			myTimer = 0f;
		}

		
	}
	public void pause_button()
	{
		pause.SetActive (true);
		isInMyTimer = false;
		pauseAd = true;
	
		PlayerPrefs.SetInt("level_ads", 1);
		Time.timeScale = 0;
		GetComponent<AudioSource>().PlayOneShot (sound , 1f);
		if(pauseAd)
		{
			// pauseAd is set to true just above, so the interstitial is shown on every pause.
			AdsManager.Instance.ShowInterstitial();
			pauseAd = false;
		}
	}
	public void resume_button()
	{
		Time.timeScale = 1;
		pause.SetActive (false);
		isInMyTimer = true;
		clearedpoint = true;
		GetComponent<AudioSource>().PlayOneShot (sound , 1f);

	}
	public void restart_button()
	{
		Time.timeScale = 1;
		isInMyTimer = true;
		clearedpoint = true;
		HpController.count = 0;
		Application.LoadLevel(Application.loadedLevel);
		GetComponent<AudioSource>().PlayOneShot (sound , 1f);
	}
	public void menu_button()
	{
		GetComponent<AudioSource>().PlayOneShot (sound , 1f);
		isInMyTimer = true;
		clearedpoint = true;
		Time.timeScale = 1;
		HpController.count = 0;
		Application.LoadLevel(1);
	}
	public void next_button()
	{
		GetComponent<AudioSource>().PlayOneShot (sound , 1f);
		isInMyTimer = true;
		HpController.count = 0;
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel + 1);
		clearedpoint = true;
	}
	/// <summary>
	/// One-shot latch: the first call after a reset raises clearedpointflow, and later calls do
	/// nothing until a button sets clearedpoint to true again.
	/// </summary>
	public void clearpoint()
	{
		if (clearedpoint)
		{
			clearedpointflow = true;
			clearedpoint = false;
		}
	}
	public void cleared()
	{
		// When the failed panel is already up, a scheduled clear is ignored. failed checks
		// clearlevel in the same way, so whichever runs first wins.
		if (failedlevel.activeSelf)
			return;
		isInMyTimer = false;
		HpController.count = 0;

		// For build indexes 2 to 15, the key missionN is stored with the value N, where N is the
		// index minus one. For example, index 5 stores mission4 = 4.
		if (index == 2)
		{
			PlayerPrefs.SetInt("mission1", 1);
		}
		if (index == 3)
		{
			PlayerPrefs.SetInt("mission2", 2);
		}
		if (index == 4)
		{
			PlayerPrefs.SetInt("mission3", 3);
		}
		if (index == 5)
		{
			PlayerPrefs.SetInt("mission4", 4);
		}
		if (index == 6)
		{
			PlayerPrefs.SetInt("mission5", 5);
		}
		if (index == 7)
		{
			PlayerPrefs.SetInt("mission6", 6);
		}
		if (index == 8)
		{
			PlayerPrefs.SetInt("mission7", 7);
		}
		if (index == 9)
		{
			PlayerPrefs.SetInt("mission8", 8);
		}
		if (index == 10)
		{
			PlayerPrefs.SetInt("mission9", 9);
		}
		if (index == 11)
		{
			PlayerPrefs.SetInt("mission10", 10);
		}
		if (index == 12)
		{
			PlayerPrefs.SetInt("mission11", 11);
		}
		if (index == 13)
		{
			PlayerPrefs.SetInt("mission12", 12);
		}
		if (index == 14)
		{
			PlayerPrefs.SetInt("mission13", 13);
		}
		if (index == 15)
		{
			PlayerPrefs.SetInt("mission14", 14);
		}

		clearlevel.SetActive (true);
		clearedpoint = false;
		clearedpointflow = false;
		if(FailAd) 
		{
			AdsManager.Instance.ShowInterstitial(); 
			FailAd = false;
		}
		
	}
	
	public void failed()
	{
		if (clearlevel.activeSelf)
			return;
		HpController.count = 0;
		isInMyTimer = false;
		failedlevel.SetActive (true);
		if(FailAd)
		{
			AdsManager.Instance.ShowUnityAdd();
			FailAd = false;
		}
		
	}
	
	void OnGUI()
	{
		// Once the timer reaches 50 seconds or less, the suspense object stays active; nothing in
		// this class turns it off again.
		if (myTimer <= 50f)
		{
			Suspensesound.SetActive(true);
		}
		if (isInMyTimer == true)
		{
			textTime = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

			// Levels 2 to 9 use custom style 9 and all other levels use style 10; the guiskin
			// needs at least eleven custom styles.
			if (Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 4 || 
			    Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7 || 
			    Application.loadedLevel == 8 || Application.loadedLevel == 9)
			{
				GUI.Label(new Rect(Screen.width * 0.27f, Screen.height * 0.065f, Screen.width * 0.4f, Screen.height * 0.1f), textTime, guiskin.customStyles[9]);
			}
			else 
			{
				GUI.Label(new Rect(Screen.width * 0.27f, Screen.height * 0.065f, Screen.width * 0.4f, Screen.height * 0.1f), textTime, guiskin.customStyles[10]);
			}
		}
	}
}
