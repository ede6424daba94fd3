// Stand-in for the vehicle asset's scripts (RCC_CarControllerV3, RCCCamManager): no engine, wheels
// or input. While enabled, the controller drives its Rigidbody along the car's forward axis at the
// speed the host's `drive` command asks for.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canGoReverseNow;
    public int direction = 1;
    public float askedSpeed;

    void Update()
    {
        Rigidbody rigid = GetComponent<Rigidbody>();
        canGoReverseNow = transform.InverseTransformDirection(rigid.velocity).z <= 0;
        direction = askedSpeed < 0 ? -1 : 1;
        rigid.velocity = transform.forward * askedSpeed;
    }
}

public class RCCCamManager : MonoBehaviour
{
    public Transform target;
}
