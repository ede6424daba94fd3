/*
 * Third-person chase camera for the player's car. In several scenes Update retargets playerCar
 * every frame, choosing a vehicle by tag from the static HpController.count. It then refreshes the
 * cached Rigidbody and smooths a roll angle and a field of view from the car's velocity.
 * LateUpdate runs after the cars have moved. It places the camera distance units behind along a
 * damped yaw and at a damped height, aims it just above the car and applies the clamped roll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RCCCarCamera : MonoBehaviour
{
    /// <summary>
    /// Car being followed. Update may replace it by tag lookup each frame, and LateUpdate does
    /// nothing while it or its Rigidbody is missing.
    /// </summary>
    public Transform playerCar;
    Rigidbody playerRigid;

    Camera cam;

    /// <summary>
    /// Follow distance behind, height above the car's pivot, and how quickly yaw and height catch
    /// up, as rates multiplied by Time.deltaTime.
    /// </summary>
    public float distance = 6.0f;
    public float height = 2.0f;
    public float heightOffset = 0.75f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    float defaultHeight;

    /// <summary>
    /// Field of view ranges from minimumFOV at rest to maximumFOV at speed.
    /// </summary>
    public float minimumFOV = 50;
    public float maximumFOV = 70;
    public float maximumTilt = 15f;
    float tiltAngle;

    // Use this for initialization
    void Start()
    {

        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GetComponent<Camera>();

        // Passes the starting target to an RCCCamManager on the same object, if one exists.
        if (GetComponent<RCCCamManager>())
            GetComponent<RCCCamManager>().target = playerCar;

    }

    // Update is called once per frame
    void Update()
    {
        if (playerCar)
        {
            // In scenes 2 and 10 the counter picks the car: 0 is ADP, 1 is jugger, 2 is Bullet.
            // Any other value returns early, skipping this frame's tilt and FOV update.
            if (SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 10)
            {
                if (HpController.count == 0)
                {
                    playerCar = GameObject.FindGameObjectWithTag("ADP").transform;
                }
                else if (HpController.count == 1)
                {
                    playerCar = GameObject.FindGameObjectWithTag("jugger").transform;
                }
                else if (HpController.count == 2)
                {
                    playerCar = GameObject.FindGameObjectWithTag("Bullet").transform;
                }
                else
                {
                    return;
                }
            }
            // Scene 3 follows the first RCC_CarControllerV3 found, searched again every frame.
            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                playerCar = FindObjectOfType<RCC_CarControllerV3>().transform;
            }
            // Scenes 4 and 12 use the reverse order: 2 is ADP, 1 is jugger, 0 is Bullet.
            if (SceneManager.GetActiveScene().buildIndex == 4 || SceneManager.GetActiveScene().buildIndex == 12)
            {
                if (HpController.count == 2)
                {
                    playerCar = GameObject.FindGameObjectWithTag("ADP").transform;
                }
                else if (HpController.count == 1)
                {
                    playerCar = GameObject.FindGameObjectWithTag("jugger").transform;
                }
                else if (HpController.count == 0)
                {
                    playerCar = GameObject.FindGameObjectWithTag("Bullet").transform;
                }
                else
                {
                    return;
                }
            }
            // Scenes 5 and 14 add police at count 3 and rhino at count 4.
            if (SceneManager.GetActiveScene().buildIndex == 5 || SceneManager.GetActiveScene().buildIndex == 14)
            {
                if (HpController.count == 0)
                {
                    playerCar = GameObject.FindGameObjectWithTag("ADP").transform;
                }
                else if (HpController.count == 1)
                {
                    playerCar = GameObject.FindGameObjectWithTag("jugger").transform;
                }
                else if (HpController.count == 2)
                {
                    playerCar = GameObject.FindGameObjectWithTag("Bullet").transform;
                }
                else if (HpController.count == 3)
                {
                    playerCar = GameObject.FindGameObjectWithTag("police").transform;
                }
                else if (HpController.count == 4)
                {
                    playerCar = GameObject.FindGameObjectWithTag("rhino").transform;
                }
                else
                {
                    return;
                }
            }
            // Scene 7 uses separate ifs with no early return, so any other count keeps the current
            // target.
            if (SceneManager.GetActiveScene().buildIndex == 7)
            {
                if (HpController.count == 0)
                {
                    playerCar = GameObject.FindGameObjectWithTag("rhino").transform;
                }
                if (HpController.count == 1)
                {
                    playerCar = GameObject.FindGameObjectWithTag("police").transform;
                }
                if (HpController.count == 2)
                {
                    playerCar = GameObject.FindGameObjectWithTag("rhino").transform;
                }
            }
        }
        // Scene 9 is checked even when playerCar is null: 3 is ADP, 2 is jugger, 1 is Bullet, 0 is
        // rhino.
        if (SceneManager.GetActiveScene().buildIndex == 9)
        {
            if (HpController.count == 3)
            {
                playerCar = GameObject.FindGameObjectWithTag("ADP").transform;
            }
            else if (HpController.count == 2)
            {
                playerCar = GameObject.FindGameObjectWithTag("jugger").transform;
            }
            else if (HpController.count == 1)
            {
                playerCar = GameObject.FindGameObjectWithTag("Bullet").transform;
            }
            else if (HpController.count == 0)
            {
                playerCar = GameObject.FindGameObjectWithTag("rhino").transform;
            }
            else
            {
                return;
            }
        }

        // Re-reads the Rigidbody only when the target changed, so velocity belongs to the car in
        // view. Tilt then eases toward the negated sideways local velocity, clamped to ±35. FOV
        // uses t = speed × 3 / 150, which Lerp clamps to 0..1; at 25 m/s, t = 0.5, giving 60 with
        // the defaults.
        if (playerRigid != playerCar.GetComponent<Rigidbody>())
            playerRigid = playerCar.GetComponent<Rigidbody>();


        //Player's car tilt.
        tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(-playerCar.InverseTransformDirection(playerRigid.velocity).x, -35, 35), Time.deltaTime * 2f);


        //Getting main camera.
        if (!cam)
            cam = GetComponent<Camera>();

        //Simple way to change field of view. It's not linear. This is better for simple car games.
        cam.fieldOfView = Mathf.Lerp(minimumFOV, maximumFOV, (playerRigid.velocity.magnitude * 3.0f / 150f));
    }

    void LateUpdate()
    {
        // Running in LateUpdate means the camera uses this frame's final car pose.
        if (!playerCar || !playerRigid)
            return;

        //Getting Z axis velocity.
        float velocity = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3.0f;

        //Getting target rotation for camera. It either uses car's Y axis or Y axis + 180 degress which is behind of the car.
        float wantedRotationAngle = playerCar.eulerAngles.y;
        // Local forward velocity scaled by 3; below -2 the car is reversing faster than about 0.67
        // m/s.
        float wantedHeight = playerCar.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        if (velocity < -2f)
        {
            // While reversing, the target yaw flips 180°, so the camera swings to the side the car
            // is moving toward.
            wantedRotationAngle = playerCar.eulerAngles.y + 180f;
        }

        // LerpAngle takes the shortest way around 360°, so no full spin happens when yaw wraps
        // from 359 to 0.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // The camera sits on the flat yaw circle: the car position minus distance along the damped
        // heading. Only yaw is used, so car pitch and roll do not move it.
        transform.position = playerCar.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Height is replaced with the damped value, so bumps are smoothed separately from the
        // horizontal follow.
        transform.position = new Vector3(transform.position.x, currentHeight + defaultHeight, transform.position.z);

        // Aims heightOffset above the car's pivot rather than at it.
        transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
        // Keeps the look-at pitch and yaw and sets the roll from the smoothed tilt, clamped to ±10
        // degrees.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10, 10));

    }

}
