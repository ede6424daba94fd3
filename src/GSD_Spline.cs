/*
 * Defines four components, each of which disables itself in Start. GSDSplineN can also hide itself
 * and its Transform from the Editor hierarchy, or show them again.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GSDSplineC : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.enabled = false;
    }
}



public class GSDSplineF : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.enabled = false;
    }
}



public class GSDSplineI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.enabled = false;
    }
}



public class GSDSplineN : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        this.enabled = false;
    }

    public void ToggleHideFlags(bool bIsHidden)
    {
        // A true argument sets HideInHierarchy on both the component and its Transform. A false
        // argument resets both to None, which also clears any other flags.
        if (bIsHidden)
        {
            this.hideFlags = HideFlags.HideInHierarchy;
            transform.hideFlags = HideFlags.HideInHierarchy;
        }
        else
        {
            this.hideFlags = HideFlags.None;
            transform.hideFlags = HideFlags.None;
        }
    }
}
