using UnityEngine;
using UnityEngine.SceneManagement;

public class MirrorControl : MonoBehaviour
{
    public GameObject BackMirror;
    public RCC_CarControllerV3 controller;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find skips inactive objects, so "Rear Mirror" must be active and named
        // exactly this when the scene starts.
        BackMirror = GameObject.Find("Rear Mirror");
        BackMirror.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {       
    }

    private void OnGUI()
    {
        
        if (controller.canGoReverseNow == true && controller.direction == -1)
        {
            BackMirror.SetActive(true);
        }
        else
        {
            BackMirror.SetActive(false);
        }
    }
}
