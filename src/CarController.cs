/*
 * Drives a physics car built on a Rigidbody and four WheelColliders, and handles its visual state:
 * nitro and low-health smoke particles, the mounted gunner, the siren, and the blackened wreck
 * look. Init must run first because it stores the control component, the Rigidbody and the root
 * transform, and almost every other method reads these without a null check. Move applies the
 * steering torque, the drive force or the braking, then runs Balancing, CalculateRevs and
 * GearChanging in that order on every call. The renderer and original-material arrays are filled
 * in the editor, and TurnBlack and TurnWhite swap the materials using them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CarController : MonoObjectGame
{
    public TweenColor twC_getdamage;
    public GunnerControl gunnerControl;

    private int m_GearNum;
    private float m_GearFactor;

    /// <summary>
    /// Tuning values are copied into the cur_ fields by Init and SetUserSpeed. Move reads
    /// m_HorsePower and m_Maxspeed directly, so a change to the cur_ copies of those two has no
    /// effect on the drive force.
    /// </summary>
    public float m_rigidbodyMass = 1000;
    public float m_Downforce = 1000f;
    public float m_speed = 25f;
    public float m_Maxspeed = 50f;
    public float m_HorsePower = 50f;
    public float m_handling = 1f;
    public float m_Friction = 1f;

    [SerializeField]
    private float TopSpeedForEngine = 200f;

    [SerializeField]
    private float m_RevRangeBoundary = 1f;

    [SerializeField]
    private static int NoOfGears = 5;

    [SerializeField]
    private WheelCollider[] m_WheelColliders = new WheelCollider[4];

    public Rigidbody m_Rigidbody;

    /// <summary>
    /// Working stats that Move and AddDownForce use. Init overwrites these defaults for the User,
    /// NPC and Cop types.
    /// </summary>
    private float cur_Speed = 30;
    private float cur_maxSpeed = 30;
    private float cur_Downforce = 1000;
    private float cur_handling = 2;
    private float cur_HorsePower = 2;

    public Vector3 centerOfMass = new Vector3(0, 0.5f, 0);

    /// <summary>
    /// Move sets this from the raw (h, v) steering input. The implicit Vector2-to-Vector3
    /// conversion leaves z at 0.
    /// </summary>
    public Vector3 lastMoveDir = Vector3.zero;

    private bool isNitro;

    public float CurrentSpeed
    {
        get
        {
            // The factor converts metres per second to miles per hour, so 10 m/s reads as about
            // 22.4. GearChanging and CalculateGearFactor use this value.
            return m_Rigidbody.velocity.magnitude * 2.2369363f;
        }
    }

    public Vector3 GetVelocity
    {
        get
        {
            return m_Rigidbody.velocity;
        }
    }

    public float GetVelocityMagnitude
    {
        get
        {
            return m_Rigidbody.velocity.magnitude;
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Runs only in the editor when not playing. It caches the child renderers, the wheel
        // renderers (any renderer whose name contains "wheel") and their shared materials into the
        // public fields, so TurnBlack and TurnWhite have the data at runtime.
        if (!Application.isPlaying)
        {
            listMeshRenderer = GetComponentsInChildren<MeshRenderer>();
            listWheels.Clear();

            foreach (MeshRenderer r in listMeshRenderer)
            {
                r.receiveShadows = false;
                r.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;

                if (r.name.Contains("wheel"))
                {
                    listWheels.Add(r);
                }
            }

            // The array is allocated only when it is null, so it keeps the size it had when first
            // created.
            if (this.matOriginal == null)
            {
                this.matOriginal = new Material[listMeshRenderer.Length];
            }
            for (int i = 0; i < listMeshRenderer.Length; i++)
            {
                this.matOriginal[i] = listMeshRenderer[i].sharedMaterial;
            }
        }
    }

    private void OnDrawGizmos()
    {
    }
    public GameObject turbo_anchor;
    public MeshRenderer[] listMeshRenderer;
    public Material[] matOriginal;
    public List<MeshRenderer> listWheels;

    public ParticleSystem particle_cop_light;

    private ParticleSystem nitro_particle;
    private ParticleSystem smoke_particle_lowhp;
    private CopSirenControl sirenControl;

    private Vector3 targetAngle;
    private Vector2 dir;
    private Vector2 turnDir;

    private Transform rootTrasform;
    CarUserControl userControl;

    /// <summary>
    /// Stores the references the other methods depend on, then restores the normal look before
    /// applying the stats for the car type. Only User and Cop cars enable the stabilizer and anti
    /// options on the wheels.
    /// </summary>
    public void Init(CarUserControl userControl_, Rigidbody rigidbody, Transform rootTranform_)
    {
        userControl = userControl_;
        m_Rigidbody = rigidbody;
        rootTrasform = rootTranform_;

        // Undoes a blackened look left over from an earlier use of this object, such as a pooled
        // car.
        TurnWhite();

        bool needStabilizer = false;
        bool needAnti = false;
        if (userControl.typeControl == TypeCarControl.User)
        {
            cur_Speed = m_speed;
            cur_maxSpeed = m_Maxspeed;
            cur_Downforce = m_Downforce;
            cur_HorsePower = m_HorsePower;
            m_Rigidbody.mass = m_rigidbodyMass;
            cur_handling = m_handling;

            needStabilizer = true;
            needAnti = true;
        }
        else if (userControl.typeControl == TypeCarControl.NPC)
        {
            cur_Speed = m_speed;
            cur_maxSpeed = m_Maxspeed;
            cur_Downforce = m_Downforce;
            m_Rigidbody.mass = m_rigidbodyMass;
            cur_handling = 1f;
            cur_HorsePower = m_HorsePower;

            // NPC cars end up with speed, max speed and horsepower all set to 5, whatever was
            // copied just above.
            cur_Speed = cur_maxSpeed = cur_HorsePower = 5;
        }
        else if (userControl.typeControl == TypeCarControl.Cop)
        {
            cur_Speed = m_speed;
            cur_maxSpeed = m_Maxspeed;
            cur_Downforce = m_Downforce;
            m_Rigidbody.mass = m_rigidbodyMass;
            cur_handling = m_handling;
            cur_HorsePower = m_HorsePower;
            needStabilizer = true;
            needAnti = true;
            sirenControl = GetComponent<CopSirenControl>();
            if (sirenControl != null)
            {
                sirenControl.Init();
            }
            else
            {
                sirenControl?.Resume();
            }
        }

        // Reads indexes 0 to 3, so m_WheelColliders needs four entries. A wheel with no
        // WheelControl is skipped.
        for (int i = 0; i < 4; i++)
        {
            WheelControl wc = m_WheelColliders[i].GetComponent<WheelControl>();
            if (wc != null)
            {
                wc.Init(needStabilizer, needAnti);
            }
        }
        m_Rigidbody.centerOfMass = centerOfMass;
        // The handling value also becomes the angular drag, so higher handling both turns harder
        // in Move and damps spin more.
        m_Rigidbody.angularDrag = cur_handling;
    }
    /// <summary>
    /// Spawns the gunner from the PrefabGame pool under the child named "gunnerAnchor" the first
    /// time, resets its local transform, then initialises it and gives it the gun on every call.
    /// </summary>
    public void InitGun(GunInfo gun_)
    {
        if (this.gunnerControl == null)
        {
            Transform gunnerAnchor = transform.Find("gunnerAnchor");
            this.gunnerControl = PrefabGame.Get<GunnerControl>("gunner", gunnerAnchor);
            this.gunnerControl.transform.localPosition = Vector3.zero;
            this.gunnerControl.transform.localRotation = Quaternion.identity;
            this.gunnerControl.transform.localScale = Vector3.one;
        }
        if (this.gunnerControl != null)
        {
            this.gunnerControl.Init();
            gunnerControl.InitGun(gun_);
        }
    }
    /// <summary>
    /// The nitro particle is fetched once under turbo_anchor and reused. Turning nitro off only
    /// stops it, and RemoveNitro returns it to the pool.
    /// </summary>
    public void SetNitro(bool b)
    {
        this.isNitro = b;
        if (b == true)
        {
            if (this.nitro_particle == null)
            {
                nitro_particle = PrefabGame.Get<ParticleSystem>("Turbo_Particle", this.turbo_anchor.transform);
                nitro_particle.transform.localPosition = Vector3.zero;
                nitro_particle.transform.localScale = Vector3.one;
                nitro_particle.transform.localRotation = Quaternion.identity;
            }
            this.nitro_particle.Play();
        }
        else
        {
            if (nitro_particle != null)
            {
                nitro_particle.Stop();
            }
        }
    }
    /// <summary>
    /// Disabling a WheelControl also stops its trail at once. Enabling only re-enables the
    /// component.
    /// </summary>
    public void SetWheelTrail(bool b)
    {
        for (int i = 0; i < 4; i++)
        {
            WheelControl wc = m_WheelColliders[i].GetComponent<WheelControl>();
            if (wc != null)
            {
                wc.enabled = b;

                if (b == false)
                {
                    wc.StopPlayWheelTrail();
                }
            }
        }
    }
    void CheatBug()
    {
    }
    /// <summary>
    /// Maps any angle into [0, 360). For example, -30 gives 330 and 725 gives 5.
    /// </summary>
    public static float normalAngle(float getAngle)
    {
        float normalAngle = getAngle % 360;
        if (normalAngle < 0) normalAngle += 360;
        return normalAngle;
    }

    bool isWheelOnGround;
    /// <summary>
    /// A dead car skips the gunner and siren updates.
    /// </summary>
    public override void UpdateGame()
    {
        if (userControl.IsDie())
        {
            return;
        }
        if (this.gunnerControl != null)
        {
            this.gunnerControl.UpdateGame();
        }
        if (this.sirenControl != null)
        {
            this.sirenControl.UpdateGame();
        }

    }

    /// <summary>
    /// Reads h and v as a desired heading, not as throttle and steering. It turns the body toward
    /// atan2(h, v) and pushes along its forward axis. Steering and driving need at least one wheel
    /// touching ground. With no input and no nitro the car brakes instead.
    /// </summary>
    public void Move(float h, float v, bool isBrake = false)
    {
        this.dir.x = h;
        this.dir.y = v;
        dir = dir.normalized;
        Vector3 curVeclocity = m_Rigidbody.velocity;
        isWheelOnGround = false;
        for (int i = 0; i < 4; i++)
        {
            WheelHit hit_test;
            if (m_WheelColliders[i].GetGroundHit(out hit_test))
            {
                isWheelOnGround = true;
                break;
            }
        }
        if (this.isWheelOnGround == true)
        {
            // Nitro alone keeps the drive force on when there is no input. In that case turnDir is
            // zero, so no steering is done.
            if (this.dir != Vector2.zero || isNitro)//user have direction
            {
                bool isBackward = false;

                this.turnDir.x = h;
                this.turnDir.y = v;

                if (this.turnDir != Vector2.zero)
                {
                    float oldRotation = rootTrasform.eulerAngles.y;
                    lastMoveDir = turnDir;
                    this.targetAngle.x = 0;
                    // Heading in degrees measured from +z toward +x. For example, (h, v) = (1, 0)
                    // gives 90 and (0, 1) gives 0.
                    this.targetAngle.y = Mathf.Atan2(this.turnDir.x, this.turnDir.y) * 180 / 3.1415926f;
                    this.targetAngle.z = 0;

                    if (this.userControl.typeControl == TypeCarControl.User)
                    {
                        // User-controlled cars turn the input heading by 45 degrees before
                        // steering toward it.
                        targetAngle.y = targetAngle.y - 45;
                    }
                    // Once reversing, the car stays in reverse until the heading difference is
                    // within 120 degrees. That is looser than the 150 degrees needed to enter
                    // reverse, so the state does not flicker at the boundary.
                    if (this.isLastBackward == true)
                    {
                        isBackward = true;
                        float angleDiff = MyUtils.normalAngle2(CarController.normalAngle(targetAngle.y) - CarController.normalAngle(rootTrasform.localEulerAngles.y));
                        if (Math.Abs(angleDiff) <= 120)
                        {
                            isBackward = false;
                            this.isLastBackward = false;
                        }
                    }
                    else
                    {
                        //check vehicle is backward
                        if (curVeclocity.magnitude < 1f && !this.isLastBackward)
                        {
                            float angleDiff = MyUtils.normalAngle2(rootTrasform.localEulerAngles.y - this.targetAngle.y);
                            if (Math.Abs(angleDiff) > 150)
                            {
                                isBackward = true;
                            }
                            else
                            {
                                isBackward = false;
                            }
                            this.isLastBackward = isBackward;
                        }
                    }

                    if (isBackward == true)
                    {
                        // In reverse the nose points away from the input heading, so the car backs
                        // toward it.
                        this.targetAngle.y = this.targetAngle.y + 180;
                    }

                    float stepZ = 0f;
                    // Signed heading error that decides which way to turn. An error of 1 degree or
                    // less in either direction applies no torque.
                    float subAngle = MyUtils.normalAngle2(rootTrasform.localEulerAngles.y - targetAngle.y);

                    if (subAngle > 1f)
                    {
                        stepZ = -1f;
                    }
                    else if (subAngle < -1f)
                    {
                        stepZ = 1f;
                    }
                    if (stepZ != 0f)
                    {
                        // Turn strength grows with the error up to 30 degrees. With cur_handling
                        // 2, an error of 15 degrees gives a step of 1, and anything of 30 degrees
                        // or more gives 2.
                        stepZ = stepZ * cur_handling * (Mathf.Min(1f, Mathf.Abs(subAngle) / 30f));

                        // When the body already spins the same way as the requested turn faster
                        // than 2 * cur_handling, the torque is flipped to slow it. A request
                        // against the current spin is always applied.
                        if (m_Rigidbody.angularVelocity.y < 0f)
                        {
                            if (stepZ < 0f)
                            {
                                if (m_Rigidbody.angularVelocity.y < -cur_handling * 2f)
                                {
                                    m_Rigidbody.AddTorque(rootTrasform.up * -stepZ, ForceMode.VelocityChange);
                                } 
                                else
                                {
                                    m_Rigidbody.AddTorque(rootTrasform.up * stepZ, ForceMode.VelocityChange);
                                }
                            }
                            else
                            {
                                m_Rigidbody.AddTorque(rootTrasform.up * stepZ, ForceMode.VelocityChange);
                            }
                        }
                        else if (m_Rigidbody.angularVelocity.y > 0f)
                        {
                            if (stepZ > 0f)
                            {
                                if (m_Rigidbody.angularVelocity.y > cur_handling * 2f)
                                {
                                    m_Rigidbody.AddTorque(rootTrasform.up * -stepZ, ForceMode.VelocityChange);
                                }
                                else
                                {
                                    m_Rigidbody.AddTorque(rootTrasform.up * stepZ, ForceMode.VelocityChange);
                                }
                            }
                            else
                            {
                                m_Rigidbody.AddTorque(rootTrasform.up * stepZ, ForceMode.VelocityChange);
                            }
                        }
                    }

                    // When the spin passes the error value on the same side, angular velocity y is
                    // divided by cur_handling. A handling below 1 would amplify the spin instead.
                    if ((subAngle < 0 && m_Rigidbody.angularVelocity.y < subAngle) ||
                        (subAngle > 0 && m_Rigidbody.angularVelocity.y > subAngle))
                    {
                        Vector3 an3d = m_Rigidbody.angularVelocity;
                        an3d.y = an3d.y / this.cur_handling;

                        m_Rigidbody.angularVelocity = an3d;
                    }
                }

                //boost speed
                // The speed along the drive direction: a car knocked the other way is not counted as fast.
                float driveSpeed = Vector3.Dot(m_Rigidbody.velocity, this.rootTrasform.forward) * (isBackward ? -1f : 1f);
                float targetSpeed = this.cur_Speed;
                // Nitro raises the speed margins and the force by 5 instead of 1.
                int plus = isNitro ? 5 : 1;
                // Above 90% of cur_Speed plus the margin, the target rises to the current speed
                // plus a horsepower step. For example, with cur_Speed 25 and no nitro the
                // threshold is 23.5. At 30 m/s with HP 50 and a 0.02 s fixed step, the target
                // becomes 40.
                if (m_Rigidbody.velocity.magnitude > 0.9f * cur_Speed + plus)
                {
                    if (m_Rigidbody.velocity.magnitude < cur_maxSpeed)
                    {
                        targetSpeed = m_Rigidbody.velocity.magnitude + (Time.fixedDeltaTime * this.m_HorsePower * 10);
                    }
                    else
                    {
                        targetSpeed = this.cur_Speed;
                    }
                }
                // Throttle falls as the drive speed nears the target: at speed 0 the rate is 1.1, and at
                // the target it is 0.1. Above about 1.1x the target it goes negative and brakes.
                // targetSpeed must be non-zero.
                float curRate = 1.1f - driveSpeed/targetSpeed;
                if (isNitro)
                {
                    // Nitro ignores the speed feedback and always pushes at full rate.
                    curRate = 1;
                }

                // Reverse drives at 75% force. The force uses m_HorsePower plus the nitro margin,
                // not cur_HorsePower.
                Vector3 addForce = this.rootTrasform.forward * (m_HorsePower + plus) * (isBackward ? -0.75f : 1) * curRate;
                // The force is applied only below the top speed along the drive direction, which
                // is 80% of it in reverse. For example, with m_Maxspeed 50 and no nitro the
                // forward cap is 51 and the reverse cap is 41.
                if (driveSpeed < m_Maxspeed * (isBackward ? 0.8f : 1f) + plus)
                {
                    if (m_Rigidbody.velocity.magnitude < 0.5f)
                    {
                        // From near standstill the velocity is set to 0.5 along the force
                        // direction, to get the car moving.
                        m_Rigidbody.velocity = addForce.normalized * 0.5f;
                    }
                    m_Rigidbody.AddForce(addForce, ForceMode.Acceleration);
                }
            }
            else
            {
                //brake car
                if (isBrake)
                {
                    // Each call removes a share of the velocity equal to the factor. With a 0.02 s
                    // step, braking removes 10% and coasting removes 4%.
                    curVeclocity = Vector3.Lerp(curVeclocity, Vector3.zero, Time.fixedDeltaTime * 5);
                }
                else
                {
                    curVeclocity = Vector3.Lerp(curVeclocity, Vector3.zero, Time.fixedDeltaTime * 2);
                }
                m_Rigidbody.velocity = curVeclocity;
            }


            // Down force is added only while alive and grounded. AddDownForce scales it with
            // speed.
            if (!userControl.IsDie())
            {
                this.AddDownForce();
            }
        }
        // These three run even when no wheel is grounded. The rev and gear state therefore follows
        // speed while airborne.
        Balancing();
        CalculateRevs();
        GearChanging();
    }
    /// <summary>
    /// Reverse state kept between Move calls. It gives the two thresholds above (150 degrees to
    /// enter, 120 to leave) their meaning.
    /// </summary>
    private bool isLastBackward = false;

    public float balanceForce_Z = 10;
    public float balanceForce_X = 10;

    /// <summary>
    /// Three cases decide the roll correction. On the ground, a roll past 10 degrees gets a steady
    /// corrective torque. With no wheel down but touching a surface, for example lying on a side, a
    /// roll past 70 degrees gets a torque impulse. Fully airborne, pitch and roll are set directly
    /// toward a fixed pose.
    /// </summary>
    private void Balancing()
    {
        Vector3 localAngle = rootTrasform.eulerAngles;

        float invertedLocalAngleZ = MyUtils.normalAngle2(localAngle.z);
        float absLocalAngleZ = Mathf.Abs(invertedLocalAngleZ);

        if (!this.isWheelOnGround)
        {
            if (this.countTouchGround > 0)
            {
                if (absLocalAngleZ > 70)
                {
                    // The impulse grows with the roll angle. For example, 90 degrees gives 1.5 and
                    // 75 degrees gives 1.25.
                    float factor = absLocalAngleZ / (60);
                    if (invertedLocalAngleZ > 0)
                    {
                        m_Rigidbody.AddTorque(rootTrasform.forward * -factor, ForceMode.VelocityChange);
                    }
                    else if (invertedLocalAngleZ < 0)
                    {
                        m_Rigidbody.AddTorque(rootTrasform.forward * factor, ForceMode.VelocityChange);
                    }
                }
            }
            else
            {
                float invertedLocalAngleX = MyUtils.normalAngle2(localAngle.x);
                // Writes eulerAngles directly instead of using torque. Each call moves pitch
                // toward -19 and roll toward 0 by a share set by the fixed step.
                invertedLocalAngleX = Mathf.Lerp(invertedLocalAngleX, -19f, Time.fixedDeltaTime * 5f);
                invertedLocalAngleZ = Mathf.Lerp(invertedLocalAngleZ, 0, Time.fixedDeltaTime * 1f);
                localAngle.x = invertedLocalAngleX;
                localAngle.z = invertedLocalAngleZ;
                rootTrasform.eulerAngles = localAngle;
            }
        }
        else
        {
            if (absLocalAngleZ > 10f)
            {
                float force = 15f;
                if (invertedLocalAngleZ > 0)
                {
                    m_Rigidbody.AddTorque(rootTrasform.forward * -force, ForceMode.Force);
                }
                else if (invertedLocalAngleZ< 0)
                {
                    m_Rigidbody.AddTorque(rootTrasform.forward * force, ForceMode.Force);
                }
            }
        }
    }

    private bool isTurnBlack;
    [HideInInspector]
    public bool isDieBySinking;

    void AddDownForce()
    {
        // Pushes along the car's down axis, in proportion to speed. A car at rest gets no down
        // force.
        m_Rigidbody.AddForce(-rootTrasform.up * cur_Downforce * m_Rigidbody.velocity.magnitude);
    }

    void GearChanging()
    {
        // Speed as a fraction of TopSpeedForEngine. With 5 gears each gear spans 0.2 of it.
        var f = Mathf.Abs(this.CurrentSpeed/this.MaxSpeed);

        var upgearlimit = (1/(float)NoOfGears)*(this.m_GearNum + 1);
        var downgearlimit = (1/(float)NoOfGears)*this.m_GearNum;

        // At most one shift down and one shift up per call. For example, gear 0 at CurrentSpeed 50
        // with a top speed of 200 gives 0.25, which exceeds 0.2, so the car moves to gear 1. The
        // gear stays between 0 and NoOfGears - 1.
        if (this.m_GearNum > 0 && f < downgearlimit)
        {
            this.m_GearNum--;
        }

        if (f > upgearlimit && (this.m_GearNum < (CarController.NoOfGears - 1)))
        {
            this.m_GearNum++;
        }
    }

// semi-magical code to simulate a rev counter
    private static float CurveFactor(float factor)
    {
        // Eases out: 0.4 gives 0.64 and 1 gives 1.
        return 1 - (1 - factor)*(1 - factor);
    }

// unclamped version of Lerp, to allow value to exceed the from-to range
    private static float ULerp(float from, float to, float value)
    {
        return (1 - value)*from + value*to;
    }


    void CalculateGearFactor()
    {
        var f = (1/(float)NoOfGears);
        // the expression below varies from 0 to 1 per gear, 0 at the appropriate shift speed
        var gearNumFactor = Mathf.InverseLerp(f*m_GearNum, f*(m_GearNum + 1), Mathf.Abs(CurrentSpeed/MaxSpeed));
        // Smoothed toward the in-gear position, so Revs does not jump when a gear changes.
        m_GearFactor = Mathf.Lerp(m_GearFactor, gearNumFactor, Time.deltaTime*5f);
    }

    /// <summary>
    /// Higher gears narrow the rev band from below. For example, with boundary 1 and gear 2 of 5,
    /// the band runs from 0.64 to 1, and Revs is placed in it by m_GearFactor.
    /// </summary>
    void CalculateRevs()
    {
        CalculateGearFactor();
        var gearNumFactor = (m_GearNum/(float) NoOfGears);
        var revsRangeMin = ULerp(0f, m_RevRangeBoundary, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(m_RevRangeBoundary, 1f, gearNumFactor);
        this.Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    public float Revs { get; private set; }

    public float MaxSpeed
    {
        get
        {
            return this.TopSpeedForEngine;
        }
    }

    /// <summary>
    /// Count of current contacts with objects tagged "collider" or marked static. Enter and exit
    /// calls change it by one each.
    /// </summary>
    int countTouchGround = 0;


    /// <summary>
    /// Runs only once until TurnWhite resets it. Each wheel is cloned as a loose physics body that
    /// destroys itself after 5 seconds, while the real wheel is hidden.
    /// </summary>
    public void TurnBlack()
    {
        if (!isTurnBlack)
        {
            if (twC_getdamage != null)
            {
                twC_getdamage.enabled = false;
            }
            isTurnBlack = true;

            foreach (MeshRenderer w in listWheels)
            {
                GameObject wheel = GameObject.Instantiate(w.gameObject, w.transform.position, w.transform.rotation, w.transform);
                wheel.transform.localScale = Vector3.one;
                wheel.transform.parent = null;
                BoxCollider bc = wheel.AddComponent<BoxCollider>();
                bc.size = bc.size * 0.2f;
                Rigidbody rb = wheel.AddComponent<Rigidbody>();
                rb.mass = 10;
                w.gameObject.SetActive(false);
                TimerDestroy td = wheel.AddComponent<TimerDestroy>();
                td.DestroyIn(5f);
            }

            for (int i = 0; i < listMeshRenderer.Length; i++)
            {
                // Reading .material gives each renderer its own material instance. TurnWhite
                // destroys these instances.
                listMeshRenderer[i].material.SetColor("_Color", SingletonMono<PrefabGame>.Instance.color_die);
            }
        }
    }
    /// <summary>
    /// Restores the normal look only while the car is alive.
    /// </summary>
    public void TurnWhite_()
    {
        if (!userControl.IsDie())
        {
            TurnWhite();
        }
    }
    /// <summary>
    /// Needs matOriginal filled in the same order as listMeshRenderer. Each instanced material is
    /// destroyed after the original shared one is put back, and the hidden wheels are shown again.
    /// </summary>
    public void TurnWhite()
    {
        if (this.isTurnBlack && matOriginal != null)
        {
            isTurnBlack = false;
            for (int i = 0; i < listMeshRenderer.Length; i++)
            {
                Material des = listMeshRenderer[i].material;
                listMeshRenderer[i].material = matOriginal[i];
                Destroy(des);
            }
            foreach (MeshRenderer w in listWheels)
            {
                w.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Restarts the damage tween from its beginning on each hit.
    /// </summary>
    public void GetDamamge()
    {
        if (twC_getdamage != null)
        {
            twC_getdamage.ResetToBeginning();
            twC_getdamage.PlayForward();
        }
    }

    public bool IsOnGround()
    {
        return isWheelOnGround;
    }

    public void HandleOnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "collider" || collision.gameObject.isStatic)
        {
            countTouchGround++;
        }
    }
    public void HandleOnCollisionExit(Collision collision)
    {
        if (collision.transform.tag == "collider" || collision.gameObject.isStatic)
        {
            countTouchGround--;
        }
    }
    /// <summary>
    /// Stops the CarAudio sound if that component is present, and the siren if one was set up for a
    /// cop car.
    /// </summary>
    public void TurnOffSound()
    {
        CarAudio ca = GetComponent<CarAudio>();
        if (ca != null)
        {
            ca.StopSound();
        }
        if (this.sirenControl != null)
        {
            sirenControl.Stop();
        }
    }
    /// <summary>
    /// A normal death: the gunner gets up, then the wreck look is applied and sound stops.
    /// </summary>
    public void DoDie()
    {
        if (this.gunnerControl != null)
        {
            this.gunnerControl.GetUp(false);
        }

        TurnBlack();
        TurnOffSound();
    }
    /// <summary>
    /// Sinking skips the wreck look. For the player's car it stops the camera follow, ends the
    /// game, and after one second StopSink freezes the body.
    /// </summary>
    public void DoDie_Sink()
    {
        if (this.gunnerControl != null)
        {
            this.gunnerControl.GetUp(false);
        }
        TurnOffSound();
        if (this.userControl.typeControl == TypeCarControl.User)
        {
            // Invoke looks up the method by its name, so renaming StopSink breaks this call
            // without a compile error.
            Invoke("StopSink", 1f);
            isDieBySinking = true;
            SoundManager.Pause_SFX_In_Game();//sink too slow, mute game sound
            SingletonMono<MapControl>.Instance.camerafollow.SetStopFollow(true);
            SingletonMono<MapControl>.Instance.cameraSizeDependOnSpeedCar.SetStop(true);
            SingletonMono<GamePlay>.Instance.EndGame();
        }
    }
    void StopSink()
    {
        //sink too slow, need more re-act to height
        userControl.rigidBody.velocity = Vector3.zero;
        userControl.rigidBody.useGravity = false;
        SoundManager.Pause_SFX_In_Game();
    }

    /// <summary>
    /// Smoke starts at or below 55% of the ratio and thickens as the ratio falls. For example, 0.5
    /// gives about 14.2 particles per second and 0 gives 35. The rate can never exceed 35.
    /// </summary>
    public void UpdateStatusSmoke(float ratio)
    {
        if (ratio <= 0.55f)
        {
            SmokeParticle(true);
            var em = this.smoke_particle_lowhp.emission;
            var emab = em.rateOverTime;
            emab.constant = 10 + Math.Min(25, (0.1f/(ratio + 0.1f))*25);
            em.rateOverTime = emab;
        }
        else
        {
            SmokeParticle(false);
        }
    }
    public void SmokeParticle(bool b)
    {
        if (b == true)
        {
            if (this.smoke_particle_lowhp == null)
            {
                // The pooled smoke is not parented to the car. ParticleFollow keeps it on this
                // transform instead.
                this.smoke_particle_lowhp = PrefabGame.Get<ParticleSystem>("smoke_lowhp");
                this.smoke_particle_lowhp.gameObject.SetActive(true);
                this.smoke_particle_lowhp.GetComponent<ParticleFollow>().targetFollow = this.transform;
            }
            this.smoke_particle_lowhp.Play(true);
        }
        else
        {
            if (this.smoke_particle_lowhp != null)
            {
                this.smoke_particle_lowhp.Stop(true);
            }
        }
    }
    /// <summary>
    /// Returns the smoke to the pool under the same key it was fetched with and clears the field,
    /// so the next SmokeParticle(true) fetches a new one.
    /// </summary>
    public void RemoveSmoke()
    {
        if (this.smoke_particle_lowhp != null)
        {
            this.smoke_particle_lowhp.Stop(true);
            this.smoke_particle_lowhp.gameObject.SetActive(false);
            PrefabGame.PushBackPool(this.smoke_particle_lowhp.gameObject, "smoke_lowhp");

            this.smoke_particle_lowhp = null;
        }
    }
    /// <summary>
    /// Same as RemoveSmoke for the nitro particle. SetNitro(true) fetches a new particle
    /// afterwards.
    /// </summary>
    public void RemoveNitro()
    {
        if (this.nitro_particle != null)
        {
            this.nitro_particle.Stop(true);
            this.nitro_particle.gameObject.SetActive(false);
            PrefabGame.PushBackPool(this.nitro_particle.gameObject, "Turbo_Particle");
            this.nitro_particle = null;
        }
    }
    /// <summary>
    /// Releases pooled effects, silences the car and restores the materials before the car object
    /// is recycled.
    /// </summary>
    public void PushBackPool()
    {
        RemoveSmoke();
        RemoveNitro();
        TurnOffSound();
        TurnWhite();
    }

    float cur_Speed_backup;
    float cur_maxSpeed_backup;
    float cur_HorsePower_backup;
    /// <summary>
    /// Saves the current stats into the backup fields, then slows the car to the NPC values.
    /// </summary>
    public void SetNPCSpeed()
    {
        this.cur_Speed_backup = cur_Speed;
        cur_maxSpeed_backup = cur_maxSpeed;
        cur_HorsePower_backup = cur_HorsePower;
        cur_Speed = cur_maxSpeed = cur_HorsePower = 5;
    }
    /// <summary>
    /// Resets the stats from the tuning fields, not from the backups. This also resets mass, down
    /// force and handling.
    /// </summary>
    public void SetUserSpeed()
    {
        cur_Speed = m_speed;
        cur_maxSpeed = m_Maxspeed;
        cur_Downforce = m_Downforce;
        cur_HorsePower = m_HorsePower;
        m_Rigidbody.mass = m_rigidbodyMass;
        cur_handling = m_handling;
    }
}
