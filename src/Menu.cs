/*
 * Runs the main menu's panels and level launches. Start hides every panel except the main menu;
 * button handlers then switch panels, play a click sound through this object's AudioSource and ask
 * AdsManager.Instance for ads. Level buttons 2 to 15 read a PlayerPrefs progress value and either
 * start a delayed load or show the Lock panel for two seconds. A launched level schedules, by
 * method name, the loading panel at three seconds and the scene load at eight. Level buttons 16 to
 * 20 load their scene at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject buttonplay;
    public Canvas canvas;
    /// <summary>
    /// Panels wired in the inspector. Start deactivates all of them except menu, so an unassigned
    /// one makes Start throw before the menu is usable.
    /// </summary>
    public GameObject menu, levelselections, Exit,help,Lock,load;
    /// <summary>
    /// Click clip played at full volume by the handlers. It needs an AudioSource on this same
    /// GameObject, since each handler fetches it with GetComponent.
    /// </summary>
    public AudioClip audio;

    bool pauseAd;

    /// <summary>
    /// Starts true and is cleared by the first loading() call, so only the first level launch in
    /// this menu's lifetime shows the loading interstitial.
    /// </summary>
    bool loadad = true;

    int index;
    void Start()
    {

        index = SceneManager.GetActiveScene().buildIndex;
        levelselections.SetActive(false);
        Exit.SetActive(false);
        help.SetActive(false);
        Lock.SetActive(false);
        load.SetActive(false);

    }

    void Update()
    {

    }
    /// <summary>
    /// Replaces the main panel with the level selection panel.
    /// </summary>
    public void play_button()
    {
        menu.SetActive(false);
        levelselections.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void rate_button()
    {
        help.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void back_help()
    {
        help.SetActive(false);
        menu.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(audio,1);
    }
    /// <summary>
    /// Returns from level selection to the main menu. pauseAd is set to true right before it is
    /// tested, so an interstitial is requested on every press.
    /// </summary>
    public void back_button()
    {
        menu.SetActive(true);
        levelselections.SetActive(false);
        pauseAd = true;
        if (pauseAd)
        {
            AdsManager.Instance.ShowInterstitial();
            pauseAd = false;
        }
         GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level1selected()
    {
        // Invoke looks methods up by name string, so renaming level1 or loading breaks this only
        // at runtime. Timeline: click sound now, loading panel at 3 s, scene 2 at 8 s.
        Invoke("level1", 8f);
        Invoke("loading", 3f);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level2selected()
    {
        // Unlock rule for level N is that the key "mission" plus N-1 holds exactly N-1. GetInt
        // gives 0 for a missing key, so level 2 stays locked until 1 is stored; any other value,
        // larger ones included, also locks it.
        int levelup = PlayerPrefs.GetInt("mission1");

        if (levelup == 1)
        {
            Invoke("level2", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            // Locked path: no sound and no load, just the Lock panel, hidden again two seconds
            // later by lockclose.
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level3selected()
    {
        int levelup = PlayerPrefs.GetInt("mission2");

        // Same check one step on: mission2 must equal 2 before level 3 starts.
        if (levelup == 2)
        {
            Invoke("level3", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level4selected()
    {
        int levelup = PlayerPrefs.GetInt("mission3");

        if (levelup == 3)
        {
            Invoke("level4", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level5selected()
    {
        int levelup = PlayerPrefs.GetInt("mission4");

        if (levelup == 4)
        {
            Invoke("level5", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level6selected()
    {
        int levelup = PlayerPrefs.GetInt("mission5");

        if (levelup == 5)
        {
            Invoke("level6", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);

        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level7selected()
    {
        int levelup = PlayerPrefs.GetInt("mission6");

        if (levelup == 6)
        {
            Invoke("level7", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);

        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level8selected()
    {
        int levelup = PlayerPrefs.GetInt("mission7");

        if (levelup == 7)
        {
            Invoke("level8", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);

        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level9selected()
    {
        int levelup = PlayerPrefs.GetInt("mission8");
        if (levelup == 8)
        {
            Invoke("level9", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level10selected()
    {
        int levelup = PlayerPrefs.GetInt("mission9");
        if (levelup == 9)
        {
            Invoke("level10", 8f);

            Invoke("loading", 3f);

            GetComponent<AudioSource>().PlayOneShot(audio, 1);

        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level11selected()
    {
        int levelup = PlayerPrefs.GetInt("mission10");
        if (levelup == 10)
        {
            Invoke("level11", 8f);

            Invoke("loading", 3f);

            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level12selected()
    {
        int levelup = PlayerPrefs.GetInt("mission11");
        if (levelup == 11)
        {
            Invoke("level12", 8f);

            Invoke("loading", 3f);

            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level13selected()
    {
        int levelup = PlayerPrefs.GetInt("mission12");
        if (levelup == 12)
        {
            Invoke("level13", 8f);

            Invoke("loading", 3f);

            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level14selected()
    {
        int levelup = PlayerPrefs.GetInt("mission13");
        if (levelup == 13)
        {
            Invoke("level14", 8f);
            Invoke("loading", 3f);
            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }
    }
    public void level15selected()
    {
      
                // The last gated level: mission14 must equal 14, and level15 then loads scene 16
                // after eight seconds.
                int levelup = PlayerPrefs.GetInt("mission14");
        if (levelup == 14)
        {
            Invoke("level15", 8f);

            Invoke("loading", 3f);

            GetComponent<AudioSource>().PlayOneShot(audio, 1);
        }
        else
        {
            Lock.SetActive(true);
            Invoke("lockclose", 2f);
        }

    }
    public void level16selected()
    {
        // Levels 16 to 20 skip the progress check, the loading panel and the delay, and load the
        // scene whose build index equals the level number.
        SceneManager.LoadScene(16);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level17selected()
    {
        SceneManager.LoadScene(17);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level18selected()
    {
        SceneManager.LoadScene(18);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level19selected()
    {
        SceneManager.LoadScene(19);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    public void level20selected()
    {
        SceneManager.LoadScene(20);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    /// <summary>
    /// Hides the menu, opens the exit confirmation and requests a video ad on every press, because
    /// pauseAd is set right before the check.
    /// </summary>
    public void exit_button()
    {
        menu.SetActive(false);
        Exit.SetActive(true);

        pauseAd = true;
        if (pauseAd)
        {
            AdsManager.Instance.ShowUnityAdd();
            pauseAd = false;
        }
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    /// <summary>
    /// Cancels the exit confirmation and restores the main menu.
    /// </summary>
    public void No_button_exit()
    {
        menu.SetActive(true);
        Exit.SetActive(false);
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    /// <summary>
    /// Application.Quit is ignored when running in the Unity editor, so this only closes a built
    /// player.
    /// </summary>
    public void yes_button_exit()
    {
        Application.Quit();
        GetComponent<AudioSource>().PlayOneShot(audio, 1);
    }
    /// <summary>
    /// Called by name through Invoke, two seconds after a locked level is pressed.
    /// </summary>
    public void lockclose()
    {
        Lock.SetActive(false);
    }
    /// <summary>
    /// Targets of the delayed Invoke calls. Level N loads build index N+1; for example level7 loads
    /// scene 8.
    /// </summary>
    public void level1()
    {
        SceneManager.LoadScene(2);
    }
    public void level2()
    {
        SceneManager.LoadScene(3);
    }
    public void level3()
    {
        SceneManager.LoadScene(4);
    }
    public void level4()
    {
        SceneManager.LoadScene(5);
    }
    public void level5()
    {
        SceneManager.LoadScene(6);
    }
    public void level6()
    {
        SceneManager.LoadScene(7);
    }
    public void level7()
    {
        SceneManager.LoadScene(8);
    }
    public void level8()
    {
        SceneManager.LoadScene(9);
    }
    public void level9()
    {
        SceneManager.LoadScene(10);
    }
    public void level10()
    {
        SceneManager.LoadScene(11);
    }
    public void level11()
    {
        SceneManager.LoadScene(12);
    }
    public void level12()
    {
        SceneManager.LoadScene(13);
    }
    public void level13()
    {
        SceneManager.LoadScene(14);
    }
    public void level14()
    {
        SceneManager.LoadScene(15);
    }
    public void level15()
    {
        SceneManager.LoadScene(16);
    }
    /// <summary>
    /// Shown three seconds after a level is launched. The ad flag is checked first, so the
    /// interstitial appears once and later launches show only the panel.
    /// </summary>
    public void loading()
    {
        load.SetActive(true);
        if (loadad)
        {
            AdsManager.Instance.ShowInterstitial();
            loadad = false;
        }
    }
}
