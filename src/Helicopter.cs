/*
 * Flies a physics helicopter through a Land, Fly, Destroying and Destroy state machine driven by
 * CnControls axes. In Land, holding the left stick up ramps powerValue to 1, which switches to
 * Fly. This turns gravity off, enables the colliders under the body's "Up" child and starts a
 * bobbing tween. SetLand and LandDetect do the reverse. Collisions on those colliders cost hp, and
 * at zero StartDestory shows fire, then SetDestory swaps the craft for physics debris. The public
 * delegates let other code react to landing, take-off, hits and the final break-up.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using CnControls;

public class Helicopter : MonoBehaviour {
    public bool isCanUse = false;
    public bool isEasyMode = false;
    public int hp = 3;
    /// <summary>
    /// Rotor power in 0..1. Reaching exactly 1 while landed triggers take-off, and any nonzero
    /// value lets collisions on the upper colliders count as hits.
    /// </summary>
    public float powerValue = 0;
    public float maxHeight = 80;
    public float powerSpeed = 0.1f;
    public float changeToFlyStateTime = 1;
    public float force = 1000;
    float Vertical ;
    float Horizontal ;
    public float upAcceleration = 200;
    public float sideAcceleration = 200;
    public float forwardAcceleration = 200;
    public float maxSpeed = 10;
    public float stableValue = 0.0001f;
    public float landDetectDistance = 1;
    public Rigidbody rigibody;
    public Vector3 bodyAngle= Vector3.zero;
    public Transform body;
    public enum HelicoperState
    {
        Land,
        Fly,
        Destroying,
        Destroy,

    }

    public HelicoperState state;
    public GameObject hitEffect;
    public GameObject fireEffct;
    public GameObject expoEffct;
    public GameObject[] breakBodys;
    Transform uper;
    Transform center;
    public delegate void HelicopterEvent();
    public HelicopterEvent OnHit;
    public HelicopterEvent OnDestroy;
    public HelicopterEvent OnLand;
    public HelicopterEvent OnFly;
    public LayerMask groundLayer;
    // Use this for initialization
    void Start () {
        // The body must have children named "Center" and "Up". Center anchors the fire and
        // explosion effects, and Up owns the colliders toggled between flight and landing.
        center = body.FindChild("Center").transform;

        uper = body.FindChild("Up").transform;
        rigibody = GetComponent<Rigidbody>();

        // The initial state set in the inspector is applied 0.2 seconds after Start, not at once.
        Invoke("SetState", 0.2f);
	}

    public void SetState() {
        if (state == HelicoperState.Fly)
        {
            powerValue = 1f;
            state = HelicoperState.Fly;
            rigibody.useGravity = false;
            // Bobs the body between its current local height and 1 every second, back and forth
            // with no end. SetLand and LandDetect stop it with DOKill.
            body.DOLocalMoveY(1, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
            OpenColliders();
        }
        else {

            SetLand();
            CloseColliders();
        }
    }

    void CloseColliders() {

        Collider[] cs= uper.GetComponentsInChildren<Collider>();
        for (int i = 0; i < cs.Length; i++)
        {
            cs[i].enabled = false;
        }

    }
    void OpenColliders()
    {


        Collider[] cs = uper.GetComponentsInChildren<Collider>();
        for (int i = 0; i < cs.Length; i++)
        {
            cs[i].enabled = true;
        }

    }
    private void LateUpdate()
    {
 
    }

    public HoolLimit hoolLimit;
    /// <summary>
    /// Beyond setting the state, this stops the bobbing tween, disables the upper colliders, raises
    /// OnLand and hands the craft back to gravity.
    /// </summary>
    public void SetLand()
    {
        body.DOKill();
        state = HelicoperState.Land;
        CloseColliders();
        if (OnLand != null) {
            OnLand();
        }
        rigibody.useGravity = true; 

    }

    /// <summary>
    /// Landing needs a flying craft, ground within landDetectDistance below the pivot and the left
    /// stick pushed down.
    /// </summary>
    void LandDetect() {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, Vector3.down, out hit, landDetectDistance, groundLayer))
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down*landDetectDistance,Color.red);
            if (state == HelicoperState.Fly && CnControls.CnInputManager.GetAxis("LeftVertical") < 0)
            {
                body.DOKill();
                state = HelicoperState.Land;
                CloseColliders();
                if (OnLand != null)
                {
                    OnLand();
                }
                rigibody.useGravity = true;
            }
        }
        else
        {
            Debug.DrawLine(transform.position, transform.position + Vector3.down * landDetectDistance,Color.green);
        }
    }
    void HeightLimit() {
        // Above maxHeight the craft is snapped back to that height and its vertical velocity is
        // zeroed. Horizontal motion is kept.
        if (transform.position.y > maxHeight) {
            rigibody.velocity = new Vector3(rigibody.velocity.x, 0, rigibody.velocity.z);
            transform.position = new Vector3(transform.position.x, maxHeight, transform.position.z);
            
        }
    }
    void FlyStale() {
        // Subtracting 180 maps each Euler angle from 0..360 to -180..180. For example, roll 10
        // gives a.z = -170 and a negative torque about forward, back toward 0. Roll 350 gives +170
        // and a positive torque. No torque is added only within 5 degrees of 180.
        Vector3 a = transform.eulerAngles - Vector3.one * 180;
        if (a.z > 5)
        {
            rigibody.AddTorque(transform.forward * a.z * stableValue, ForceMode.VelocityChange);
        }
        if (a.z < -5)
        {
            rigibody.AddTorque(transform.forward * a.z * stableValue, ForceMode.VelocityChange);
        }
        if (a.x > 5)
        {
            rigibody.AddTorque(transform.right * a.x * stableValue, ForceMode.VelocityChange);
        }
        if (a.x < -5)
        {
            rigibody.AddTorque(transform.right * a.x * stableValue, ForceMode.VelocityChange);
        }
    }
    /// <summary>
    /// Seconds a landed craft may stay tilted before it is destroyed. It is reset to 3 only while
    /// flying, so it stays 0 until the first flight.
    /// </summary>
    float landTime;
    void FixedUpdate () {

        // Until isCanUse is set, only the stabilising torque runs. Input, landing detection and
        // the height limit are all skipped.
        if (!isCanUse) {
           FlyStale();
            return;
        }
        if (state == HelicoperState.Land)
        {

            if(CnControls.CnInputManager.GetAxis("LeftVertical") > 0)
            {
                // MoveTowards stops exactly on 1, so the equality test below is reached. With the
                // default powerSpeed of 0.1, take-off needs ten seconds of held stick from zero
                // power.
                powerValue = Mathf.MoveTowards(powerValue, 1f, powerSpeed * Time.deltaTime);
                if (powerValue == 1)
                {
                    state = HelicoperState.Fly;
                    rigibody.useGravity = false;
                    OpenColliders();
                    if (OnFly != null) {
                        OnFly();
                    }
                    body.DOLocalMoveY(1, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
                }

            }
            else
            {
                powerValue = Mathf.MoveTowards(powerValue, 0, powerSpeed * Time.deltaTime);
            }
            // Counts down while the roll is more than 30 degrees from upright, i.e. z between 30
            // and 330. For example, roll 90 gives |90 − 180| = 90 < 150. Because landTime starts
            // at 0, a craft tipped before its first flight is destroyed on the first such step.
            if (System.Math.Abs(transform.eulerAngles.z - 180 ) < 150)
            {
                landTime -= Time.deltaTime;
                if (landTime < 0)
                {
                    SetDestory();
                }
            }
         }

        if (state == HelicoperState.Fly)
        {
            landTime =3;
            InputContro();
            
            if (transform.position.y <= maxHeight) {
                rigibody.AddForce(transform.up * (upAcceleration * LeftVertical), ForceMode.Acceleration);
            }
            // Tilts only the visual body toward a target of 30 degrees per full stick deflection.
            // For example, Horizontal 1 eases the roll toward -30, with roll easing twice as fast
            // as pitch.
            bodyAngle.z = Mathf.Lerp(bodyAngle.z, -30 * Horizontal,2 * Time.deltaTime);
            bodyAngle.x = Mathf.Lerp(bodyAngle.x, 30 * Vertical, 1 * Time.deltaTime);
            body.localEulerAngles = bodyAngle;
            rigibody.AddForce(transform.forward * Vertical * forwardAcceleration, ForceMode.Acceleration);
            // In easy mode the right stick's horizontal axis yaws the craft instead of strafing
            // it. The left horizontal axis is ignored.
            if (!isEasyMode)
            {
                rigibody.AddForce(transform.right * Horizontal * sideAcceleration, ForceMode.Acceleration);

                rigibody.AddTorque(new Vector3(0, CnControls.CnInputManager.GetAxis("LeftHorizontal") * 1,    0), ForceMode.Acceleration);
            }
            else
            {

                rigibody.AddTorque(new Vector3(0, Horizontal * 1, 0), ForceMode.Acceleration);
            }
            FlyStale();
            // Caps speed by rescaling the velocity to maxSpeed and keeping its direction.
            if (rigibody.velocity.magnitude > maxSpeed)
            {
                rigibody.velocity = rigibody.velocity.normalized * maxSpeed;
            }
        }

        if (state == HelicoperState.Destroying)
        {
            // While falling apart, the rotor power settles toward 0.6, so the blades keep turning
            // as the body spins about its y axis. stableValue is overwritten with 1 here, and it
            // stays 1 afterwards.
            powerValue = Mathf.MoveTowards(powerValue, 0.6f, 0.8f* Time.deltaTime);
            body.transform.Rotate(0 ,250 * Time.deltaTime, 0);
            rigibody.useGravity = true;
            rigibody.AddTorque(new Vector3(3 ,0, 1), ForceMode.Acceleration);
            Vector3 a = transform.eulerAngles - Vector3.one * 180;
            stableValue = 1;
            if (a.z > 0)
            {
                rigibody.AddTorque(transform.forward *  stableValue, ForceMode.Acceleration);
            }
            if (a.z < 0)
            {
                rigibody.AddTorque(-transform.forward * stableValue, ForceMode.Acceleration);
            }
            if (a.x > 0)
            {
                rigibody.AddTorque(transform.right * stableValue, ForceMode.Acceleration);
            }
            if (a.x < 0)
            {
                rigibody.AddTorque(-transform.right * stableValue, ForceMode.Acceleration);
            }

        }
        // Both run after the state block on every physics step once isCanUse is true, whatever the
        // state.
        LandDetect();
        HeightLimit();
    }


    float LeftVertical;
    public void InputContro() {

        Horizontal = CnControls.CnInputManager.GetAxis("Horizontal");
        Vertical = CnControls.CnInputManager.GetAxis("Vertical");
        LeftVertical = CnControls.CnInputManager.GetAxis("LeftVertical");
    }
    /// <summary>
    /// Destruction takes two seconds. Fire parented to Center follows the craft until SetDestory
    /// runs.
    /// </summary>
    public void StartDestory() {
        state = HelicoperState.Destroying;
        GameObject fire = (GameObject)GameObject.Instantiate(fireEffct, center.position, center.rotation);
        fire.transform.parent =  center;
        Invoke("SetDestory", 2);
    }

     /// <summary>
     /// Hides the craft by zeroing its scale and then deactivating it, which stops further
     /// FixedUpdate calls. Each breakBodys entry is cloned at its own pose as a 2000-mass rigid
     /// body with a convex mesh collider.
     /// </summary>
     void SetDestory() {
        state = HelicoperState.Destroy;
        transform.localScale = Vector3.zero;
        GameObject.Instantiate(expoEffct, center.position, center.rotation);
        if (OnHit != null) {
            OnHit();
        }
        for (int i = 0; i < breakBodys.Length; i++)
        {
            GameObject b = (GameObject)GameObject.Instantiate(breakBodys[i],breakBodys[i].transform.position, breakBodys[i].transform.rotation);
            b.AddComponent<Rigidbody>().mass = 2000;
            b.AddComponent<MeshCollider>().convex = true;
        }
        gameObject.SetActive(false);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "AirWall") {
            return;
        }

        // A hit counts only when the contact belongs to a collider under Up and power is nonzero.
        // Each counted hit spawns the hit effect, raises OnDestroy and removes one hp.
        if (collision.contacts[0].thisCollider.transform.IsChildOf(uper) && powerValue != 0)
        {
            GameObject.Instantiate(hitEffect, collision.contacts[0].point, Quaternion.Euler(Vector3.zero));
            if (OnDestroy != null) {
                OnDestroy();
            }

            hp--;
        }
        if (hp <= 0)
        {
            // Destruction starts only from Fly or Land, so further collisions during Destroying do
            // not restart it or spawn more fire.
            if (state == HelicoperState.Fly || state == HelicoperState.Land)
            {
                StartDestory();
            }
        }

    }

    /// <summary>
    /// Unlike the Fly branch of SetState, this leaves the colliders, the bobbing tween and the
    /// OnFly event untouched.
    /// </summary>
    public void SetFly() {
        state = HelicoperState.Fly;
        powerValue = 1f;
        rigibody.useGravity = false;
    }
}
