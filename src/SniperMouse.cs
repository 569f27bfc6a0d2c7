/*
 * Turns mouse, on-screen joystick, fire-button drag or gyro input into yaw and pitch angles that
 * rotate this transform each frame, relative to the local rotation captured in Start. In the
 * combined-axes mode a damped spring pulls the actual angles toward a desired position, while
 * input moves both together. Input that is not used up is held in an accumulator that decays or is
 * zeroed each frame. Awake registers the instance as a static singleton, so static helpers such as
 * Recoil, AddRotation, Death, SetGyro and SetSensitivity can act on it from other code. After
 * rotating, Update restores the z Euler angle and records the per-frame change in FrameDelta.
 */
using UnityEngine;
using Assets.Scripts.System.Security;

public class SniperMouse : MonoBehaviour
{
    public bool useSpeedMultiplier;
    /// <summary>
    /// Maps the magnitude of a scaled touch delta to a multiplier: by default 0 gives 0.5 and 1
    /// gives 1.5. The fire-button drag always applies it; the joystick path applies it only when
    /// useSpeedMultiplier is set.
    /// </summary>
    public AnimationCurve speedMultiplierBasedOnDistance = new AnimationCurve(new Keyframe(0f, 0.5f), new Keyframe(1f, 1.5f));
    public enum RotationAxes
    {
        MouseXAndY = 0,
        MouseX = 1,
        MouseY = 2
    }

    public RotationAxes axes = RotationAxes.MouseXAndY;
    public static UIJoystick touchController;
    public static bool useTouch;
    public JEGyroController gyroController;
    public bool accelerometerControls = false;
    public bool accumulateMovement;
    public Vector2 deathRotationSpeed = new Vector2(-25f, -25f);
    public float gyroReductionOnTouch = 0.5f;
    public float gyroBaseModifier = 10f;
    public float inputSensitivity = 1f;
    /// <summary>
    /// An extra factor applied on every input path: gyro, mouse and both touch paths.
    /// </summary>
    private float baseShiftSensitivity = 0.77f;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public float shakeOnDeathIntensitiy = 2f;
    public float shakeOnDeathLength = 1f;
    public float minimumX = -360F;
    public float maximumX = 360F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float sensitivty = 1.0f;
    public float Stiffness = 40f;
    public float Damping = 400f;
    public float Mass = 100f;

    /// <summary>
    /// desiredPosition is the spring's target angle pair in degrees, and cameraVelocity is the
    /// spring's velocity carried between frames.
    /// </summary>
    Vector2 desiredPosition = Vector2.zero;
    Vector2 cameraVelocity = Vector2.zero;

    private float rotationX = 0F;
    private float rotationY = 0F;
    public float RotationY
    {
        get
        {
            return rotationY;
        }
    }
    public float RotationX
    {
        get
        {
            return rotationX;
        }
    }
    private Quaternion originalRotation;
    protected static SniperMouse singleton;
    /// <summary>
    /// Pending rotation in degrees. Each frame it is added to both the rotation and
    /// desiredPosition, then scaled by 0.7, 0.6 or 0. An axis is zeroed when the final clamp hits
    /// that axis's limit.
    /// </summary>
    private Vector2 rotationAccumulation = new Vector2(0.0f, 0.0f);
    /// <summary>
    /// These are touch deltaMove baselines captured on the first frame of a press, so movement is
    /// measured from where the press began. Each flag is set again whenever another input branch
    /// runs.
    /// </summary>
    private Vector2 intialTouchDelta;
    public bool firstTouch = true;
    private Vector2 intialTouchDeltaFireButton;
    private bool firstTouchFireButton = true;
    private bool dead = false;

    Vector3 baseGyro = Vector3.zero;

    float AccelerometerUpdateInterval = 1.0f / 60.0f;
    float LowPassKernelWidthInSeconds = 1.0f;
    float LowPassFilterFactor = 0;
    Vector3 lowPassValue = Vector3.zero;
    public float latestPinchToZoom;

    Vector3 accBase = Vector3.zero;
    Quaternion rotBase = Quaternion.identity;

    /// <summary>
    /// The substep length, 1/60 s, used by the spring loop in Update.
    /// </summary>
    private float invMaxFrame = 1f/60f;

    Vector2 frameDelta = Vector2.zero;
    public Vector2 FrameDelta
    {
        get
        {
            return frameDelta;
        }
    }
    public static SniperMouse Singleton
    {
        get
        {
            return singleton;
        }
    }

    /// <summary>
    /// Only the actual angles move, not desiredPosition, so the spring in Update pulls the view
    /// back toward where it was aimed before the kick.
    /// </summary>
    public static void Recoil(float amount, float side)
    {
        if (singleton != null)
        {
            singleton.rotationY += amount;
            
            singleton.rotationX += side;
        }
    }

    /// <summary>
    /// Moving desiredPosition along with the rotation leaves no spring offset, so this turn
    /// persists. Update uses it for the death spin: at the default (-25, -25) and a 0.02 s frame,
    /// each axis gains -0.5 degrees.
    /// </summary>
    public static void AddRotation(float x, float y)
    {
        if (singleton != null)
        {
            singleton.desiredPosition.y += y;
            singleton.desiredPosition.x += x;
            singleton.rotationY += y;
            singleton.rotationX += x;
        }
    }

    /// <summary>
    /// Setting dead keeps Update rotating even while paused. Lowering minimumY to at most -170 lets
    /// the negative death pitch run far past the default -60 limit.
    /// </summary>
    public static void Death()
    {
        singleton.dead = true;
        singleton.minimumY = Mathf.Min(-170, singleton.minimumY);
    }

    /// <summary>
    /// The gyro is attached lazily on first use. Its per-frame change is scaled into
    /// rotationAccumulation, which Update then applies. For example, xChange 2 × modifier 10 × 1 ×
    /// 0.77 × 1 × 0.016 s gives about 0.246 degrees. The amount is cut to gyroReductionOnTouch
    /// (0.5) while a joystick finger is down.
    /// </summary>
    public void AccelerometerControl()
    {
        if (gyroController == null)
        {
            Debug.LogError("No JEGyroController found");
            return;
        }
        else
        {
            if (!gyroController.GyroActive)
            {
                gyroController.AttachGyro();
                baseGyro = gyroController.transform.localEulerAngles;
            }
        }
        Vector2 mul = Vector2.one;
        if (touchController != null)
        {
            if (touchController.IsFingerDown())
            {
                mul *= gyroReductionOnTouch;
            }
        }
        rotationAccumulation.x += gyroController.xChange  * gyroBaseModifier * sensitivty * baseShiftSensitivity * inputSensitivity * Time.deltaTime * mul.x;
        rotationAccumulation.y += gyroController.yChange * gyroBaseModifier * sensitivty * baseShiftSensitivity * inputSensitivity * Time.deltaTime * mul.y;
    }


    /// <summary>
    /// The first call stores rotationRate as a baseline. Later calls return the unbiased rate minus
    /// that baseline, and setting firstAccEntry back to true re-bases it.
    /// </summary>
    Vector3 LowPassFilterAccelerometer()
    {
        Quaternion rotation = Input.gyro.attitude;
        if (firstAccEntry)
        {
            accBase = Input.gyro.rotationRate;
            firstAccEntry = false;
        }
        return Input.gyro.rotationRateUnbiased - accBase;
    }
    [HideInInspector]
    public bool firstAccEntry = true;
    /// <summary>
    /// Returns the quaternion with its z and w components negated.
    /// </summary>
    static Quaternion ConvertRotation(Quaternion q)
    {
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
    private bool firstEntry = true;
    private bool firstMouseEntry = true;
    void Update()
    {
        // Cursor locking applies only when the scope is not in touch mode, and it follows the
        // pause state.
        if (SniperScope.instance != null)
        {
            if (!SniperScope.instance.useTouch)
            {
                if (!JEEnginePause.SystemPaused)
                {
                    Cursor.visible = false;
                    Screen.lockCursor = true;
                }
                else
                {
                    Cursor.visible = true;
                    Screen.lockCursor = false;
                }
            }
        }
        
        if (dead)
        {
            AddRotation(deathRotationSpeed.x * Time.deltaTime, deathRotationSpeed.y * Time.deltaTime);
        }
        // While paused and alive, the gyro is detached and no rotation runs. AccelerometerControl
        // attaches it again once play resumes.
        if (!dead && JEEnginePause.SystemPaused)
        {
            if (gyroController != null)
            {
                if (gyroController.GyroActive)
                {
                    gyroController.DetachGyro();
                }
            }
            return;
        }
        // This is the rotation before any change this frame, used to compute frameDelta at the
        // end.
        Vector2 oldRotation = new Vector2(rotationX, rotationY);

        if (accelerometerControls)
        {
            AccelerometerControl();
        }
        // The rotations below are built from yaw and pitch alone, so the z angle is saved here and
        // written back afterwards.
        float keepZ = transform.eulerAngles.z;
        bool didModify;
        if (axes == RotationAxes.MouseXAndY)
        {
            float deltaTime = Time.deltaTime;
            float durationLeft = Time.deltaTime;
            // This splits the frame into 1/60 s substeps. For a 0.02 s frame the steps are 0.01667
            // then 0.00333 s. The 0.00001 threshold stops a float remainder from adding an extra
            // tiny step.
            while(durationLeft > 0.00001f)
            {
                deltaTime = Mathf.Min(invMaxFrame, durationLeft);
                durationLeft -= invMaxFrame;
                // The spring compares the clamped angles with desiredPosition, so angles past a
                // limit are pulled toward the target as if they sat on the limit.
                Vector2 clampedRotation = new Vector2(rotationX, rotationY);
                bool didClamp = false;
                clampedRotation.x = ClampAngle(clampedRotation.x, minimumX, maximumX, out didClamp);
                clampedRotation.y = ClampAngle(clampedRotation.y, minimumY, maximumY, out didClamp);
                // Seeding the target with the current angles on the first frame starts the spring
                // at rest.
                if (firstEntry)
                {
                    desiredPosition = clampedRotation;
                    firstEntry = false;
                }
                Vector2 springOffset = clampedRotation - desiredPosition;
                // This is a damped spring pulling the actual rotation toward desiredPosition. The
                // velocity is integrated per substep and added to the rotation in proportion to
                // the substep's share of 1/60 s, so travel does not depend on the frame rate.
                Vector2 Fspring = -Stiffness * (springOffset) - Damping * cameraVelocity;
                // With Stiffness 15 (set in Awake), Mass 100 and a 1 degree offset at rest,
                // acceleration is -0.15. After one full 1/60 s step, velocity is -0.0025 and the
                // angle moves -0.0025 degrees. Damping 400 then bleeds off velocity at a rate of 4
                // per second.
                Vector2 acceleration = Fspring / Mass;
                cameraVelocity += acceleration * deltaTime;

                rotationX += cameraVelocity.x * deltaTime / invMaxFrame;
                rotationY += cameraVelocity.y * deltaTime / invMaxFrame;
            }
            
            // This is the mouse path, taken only without touch mode or any touches. Input is
            // ignored while the joystick object is inactive. The extra 0.3 × 0.7 = 0.21 factor
            // means Mouse X 1 at sensitivity 0.5 gives about 0.081 degrees. Because of the 0.7
            // decay, one impulse adds about 3.3 times its size over the following frames.
            if (!useTouch && Input.touchCount == 0)
            {
                firstTouch = true;
                Vector2 input = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                if(!touchController.gameObject.activeInHierarchy)
                {
                    input = Vector2.zero;
                }
                Vector2 mouseMove = Vector2.zero;
                float curMag = input.magnitude;
                mouseMove = input * sensitivty * baseShiftSensitivity * inputSensitivity * 0.3f * 0.7f;
                rotationAccumulation += mouseMove;



                rotationX += rotationAccumulation.x;
                rotationY += rotationAccumulation.y;
                desiredPosition += rotationAccumulation;
                rotationAccumulation *= 0.7f;
            }
            else if (FPSMovementController.Singleton != null && SniperScope.instance.guiFireButton.isPushed)
            {
                firstTouch = true;
                if (firstTouchFireButton)
                {
                    intialTouchDeltaFireButton = SniperScope.instance.guiFireButton.deltaMove;
                    firstTouchFireButton = false;
                }
                Vector2 movement = SniperScope.instance.guiFireButton.deltaMove - intialTouchDeltaFireButton;
                Vector2 touchDelta = Vector2.zero;
                float curMag = movement.magnitude;
                if (curMag > 0.0001f)
                {
                    touchDelta = movement * sensitivty * baseShiftSensitivity * inputSensitivity;
                    touchDelta *=  speedMultiplierBasedOnDistance.Evaluate(touchDelta.magnitude);
                }
                rotationAccumulation += touchDelta;

                rotationX += rotationAccumulation.x;
                rotationY += rotationAccumulation.y;
                desiredPosition += rotationAccumulation;
                // With accumulateMovement set, 70% carries into later frames as a glide. Otherwise
                // only this frame's movement applies.
                if (accumulateMovement)
                {
                    rotationAccumulation *= 0.7f;
                }
                else
                {
                    rotationAccumulation *= 0f;
                }

                
            }
            else if (touchController.IsFingerDown() && !accelerometerControls)
            {
                firstTouchFireButton = true;
                if (firstTouch)
                {
                    intialTouchDelta = touchController.deltaMove;
                    firstTouch = false;
                }
                Vector2 movement = touchController.deltaMove - intialTouchDelta;
                Vector2 touchDelta = Vector2.zero;
                float curMag = movement.magnitude;
                if (curMag > 0.0001f)
                {
                    touchDelta = movement  * sensitivty * baseShiftSensitivity * inputSensitivity;

                    if(useSpeedMultiplier)
                    {
                        touchDelta *= speedMultiplierBasedOnDistance.Evaluate(touchDelta.magnitude);
                    }
                }
                rotationAccumulation += touchDelta;

                rotationX += rotationAccumulation.x;
                rotationY += rotationAccumulation.y;
                desiredPosition += rotationAccumulation;
                if (accumulateMovement)
                {
                    rotationAccumulation *= 0.7f;
                }
                else
                {
                    rotationAccumulation *= 0f;
                }
            }
            else
            {
                firstTouch = true;
                firstTouchFireButton = true;
                rotationX += rotationAccumulation.x;
                rotationY += rotationAccumulation.y;
                desiredPosition += rotationAccumulation;
                if (accumulateMovement)
                {
                    rotationAccumulation *= 0.6f;
                }
                else
                {
                    rotationAccumulation *= 0.0f;
                }
            }
            // Zeroing the accumulator on an axis that hit its limit stops leftover momentum from
            // pushing into that limit on later frames.
            rotationX = ClampAngle(rotationX, minimumX, maximumX, out didModify);
            if(didModify)
            {
                rotationAccumulation.x = 0;
            }
            rotationY = ClampAngle(rotationY, minimumY, maximumY, out didModify);
            if(didModify)
            {
                rotationAccumulation.y = 0;
            }
            // Clamping the target too keeps the spring from pulling toward an angle the view
            // cannot reach.
            desiredPosition.x = ClampAngle(desiredPosition.x, minimumX, maximumX, out didModify);
            desiredPosition.y = ClampAngle(desiredPosition.y, minimumY, maximumY, out didModify);
            // Yaw about world up is applied first, then pitch about the left axis, both composed
            // after the rotation saved in Start.
            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;

        }
        else if (axes == RotationAxes.MouseX)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationX = ClampAngle(rotationX, minimumX, maximumX, out didModify);
            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            transform.localRotation = originalRotation * xQuaternion;
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = ClampAngle(rotationY, minimumY, maximumY, out didModify);
            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);
            transform.localRotation = originalRotation * yQuaternion;
        }
        Vector3 copyEuler = transform.eulerAngles;
        copyEuler.z = keepZ;
        transform.eulerAngles = copyEuler;

        // Old minus new gives the opposite sign of this frame's movement, wrapped into roughly
        // ±180.
        frameDelta.x = SmallestAngleDiff(oldRotation.x - rotationX);
        frameDelta.y = SmallestAngleDiff(oldRotation.y - rotationY);
    }

    /// <summary>
    /// Applies one 360-degree wrap: 270 becomes -90 and -200 becomes 160. Values beyond ±540 come
    /// out still outside ±180.
    /// </summary>
    public float SmallestAngleDiff(float diff)
    {
        if (diff > 180f)
        {
            diff = diff - 360f;
        }
        else if (diff < -180f)
        {
            diff = 360f + diff;
        }
        return diff;
    }

    /// <summary>
    /// Stiffness is forced to 15 over the inspector value. SetGyro then applies the persisted gyro
    /// choice, where 0 means off, and enables Input.gyro to match.
    /// </summary>
    void Awake()
    {
        singleton = this;
        inputSensitivity = GetSensitivity();
        if(gyroActive >= 0)
        {
            accelerometerControls = gyroActive > 0 ? true : false;
        }
        Stiffness = 15;
        SetGyro(JEDataAccess.GetInt("GyroSetting", 0) == 0 ? false : true);
    }

    /// <summary>
    /// The stored value is a percentage, so 50 gives 0.5. Anything below 1 is raised to 0.01, so
    /// the sensitivity never reaches zero.
    /// </summary>
    public static float GetSensitivity()
    {
        float sensitivity = 50f;
        sensitivity = JEDataAccess.GetInt("SniperMouseSensitivity", 50) / 100f;
        if (sensitivity < 0.01f)
        {
            return 0.01f;
        }
        return sensitivity;
    }
    static int gyroActive = -1;
    /// <summary>
    /// The choice is always recorded in gyroActive, but Input.gyro and the instance change only
    /// when an instance exists. Nothing is persisted here.
    /// </summary>
    public static void SetGyro(bool val)
    {
        if (singleton != null)
        {
            Input.gyro.enabled = val;
            singleton.accelerometerControls = val;
        }
        gyroActive = val ? 1 : 0;        
    }

    /// <summary>
    /// The value is stored truncated to a percentage, so 0.755 is saved as 75 and read back as
    /// 0.75. Re-reading through GetSensitivity applies the 0.01 floor.
    /// </summary>
    public static void SetSensitivity(float value)
    {
        JEDataAccess.SetInt("SniperMouseSensitivity", (int)(value * 100f));
        if (singleton != null)
        {
            singleton.inputSensitivity = GetSensitivity();
        }
    }


    /// <summary>
    /// originalRotation is the base for every rotation Update builds, and Unity runs Start before
    /// the first Update.
    /// </summary>
    void Start()
    {
        lowPassValue = Input.acceleration;
        LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
        originalRotation = transform.localRotation;
        

    }
    /// <summary>
    /// Requires exactly two touches, both moving. delta is the change in distance between the
    /// fingers: previous 90 and current 100 gives +10. Both branches store delta and return true,
    /// so the result depends only on each finger's speed exceeding 0.001 units per second.
    /// </summary>
    public bool PinchToZoom()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    float equalityFactor = 0.05f;
                    float minimumForTouchmagnitude = 0.001f;
                    Vector2 curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                    Vector2 prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
                    float delta = curDist.magnitude - prevDist.magnitude;
                    float touchZeroMagnitude = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
                    float toucheOneMagnitude = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
                    if (delta + equalityFactor <= 1 && 
                        touchZeroMagnitude > minimumForTouchmagnitude && toucheOneMagnitude > minimumForTouchmagnitude)
                    {
                        latestPinchToZoom = delta;
                        return true;

                    }
                    else if (delta + equalityFactor > 1 &&
                       touchZeroMagnitude > minimumForTouchmagnitude && toucheOneMagnitude > minimumForTouchmagnitude)
                    {
                        latestPinchToZoom = delta;
                        return true;
                    }
                    
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Applies one 360-degree wrap, then clamps. With limits ±360, an angle of 400 becomes 40
    /// without setting modified. An angle of -70 with min -60 becomes -60 and sets modified to
    /// true.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max, out bool modified)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }
        if (angle > 360F)
        {
            angle -= 360F;
        }
        modified = false;
        if (angle < min || angle > max)
        {
            modified = true;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
