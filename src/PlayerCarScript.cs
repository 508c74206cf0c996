/*
 * Drives a player vehicle built from four WheelColliders. Update turns the public inputs
 * (PowerInput, xAxis, BrakeTorque, isHandBrakeApplied) and the gear held in GamePlayGUI into
 * motor, brake and steer values, and also runs the engine pitch, exhaust emission, brake lights
 * and brake sound. SetGearPower is called from Update each frame. Besides returning the gear's
 * torque, it writes maxRPM and the friction curves of all four wheels, so it must run before the
 * per-wheel rpm limits are checked. FixedUpdate moves the rev needle from a separate Torque value
 * and starts the gear-info animation, while OnCollisionEnter feeds the damage slider, which can
 * set the game state to wrecked. Start must run first, since it looks up the UI objects and fixes
 * the centre of mass that Update later restores.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class PlayerCarScript : MonoBehaviour
{
    /// <summary>
    /// Steer is applied to the front pair only. They get motor torque only while
    /// GamePlayGUI.CurrentPwrGear == 2, while the rear pair is always driven.
    /// </summary>
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    /// <summary>
    /// Torque for the current gear, recomputed by SetGearPower at the start of each Update and
    /// multiplied by yAxis for every driven wheel.
    /// </summary>
    private float EngineTorque;

    /// <summary>
    /// Wheel rpm limit set by SetGearPower: 50 in gears 1 and 4, 200 in gear 2, 360 in gear 3. A
    /// wheel spinning beyond plus or minus maxRPM gets no motor torque.
    /// </summary>
    private int maxRPM;
    /// <summary>
    /// xAxis goes straight into steerAngle, so it is in degrees. yAxis is rebuilt from PowerInput
    /// on every Update, so writing it from outside has no lasting effect.
    /// </summary>
    public float xAxis, yAxis;
    public float PowerInput;
    public bool isHandBrakeApplied;
    /// <summary>
    /// Applied to all four wheels every Update. The value 300 is the one that arms the brake sound,
    /// and 0 re-arms it.
    /// </summary>
    public int BrakeTorque;
    /// <summary>
    /// Index 0 holds the first and reverse gear settings, index 1 the forward friction of gears 2
    /// and 3 and the torque of gear 2, and index 2 only the torque of gear 3. Selecting gear 3
    /// needs at least three entries.
    /// </summary>
    public WheelSettings[] wheelSettings;
    public ParticleEmitter emitterFirst;
    public ParticleEmitter emitterSecond;
    /// <summary>
    /// When false the second emitter is never touched, so it may be left unassigned.
    /// </summary>
    public bool DoubleSilencer;
    //For Brake Sound
    public AudioClip BrakeSound;
    public AudioClip SmallBrakeSound;
    /// <summary>
    /// Latch so the brake clip plays once per stop. It is set when the clip plays and cleared only
    /// when BrakeTorque returns to 0.
    /// </summary>
    bool BrakeAudioPlayed;
    public AudioClip CrashSound;

    //For Engine Sound
    public float targetPitch = 1.0f;
    /// <summary>
    /// Starting point of the rising pitch ramp. The falling ramp copies the pitch into it, so the
    /// next rise begins from where the fall stopped.
    /// </summary>
    public float CurrentPitch = 0.8f;
    /// <summary>
    /// Lerp factors for the rising and falling ramps. Each is reset to 0 when the other direction
    /// takes over, and Mathf.Lerp clamps them to 1.
    /// </summary>
    float PitchUpTimer;
    float PitchDownTimer;
    //For Play Indicators and Lights
    public GameObject HeadLights;
    public GameObject Indicators;
    public GameObject DimIndicators;

    /// <summary>
    /// Tilt about the z axis, folded and rounded in Update so that small tilts either way give
    /// small values.
    /// </summary>
    int Roll;

    /// <summary>
    /// Centre of mass after the per-model adjustment in Start. Update switches between this and a
    /// lowered copy.
    /// </summary>
    Vector3 BackUpCenterOfMass;

    Slider DamageSlider;

    void Awake()
    {
        // Lets rendering run well above the default rate. Update applies the pitch ramp per
        // rendered frame.
        Application.targetFrameRate = 300;

        
    }
    /// <summary>
    /// Minimum time between needle updates in FixedUpdate. TorqueDelay_Timer gathers the step times
    /// until it reaches this value.
    /// </summary>
    float TorqueDelay = 0.01f, TorqueDelay_Timer;

    /// <summary>
    /// Gear seen on the previous active needle tick. A difference clears GearChanged so a later
    /// tick can play the gear animation again.
    /// </summary>
    int PrevGear = 1;
    // Use this for initialization
    void Start()
    {
        
        // At night the headlights and dim indicator lights start on. Update swaps the dim lights
        // for the full indicators while braking.
        if(AppLevelData.DayNight_Mode == AppLevelData.DayNightMode.NIGHT)
        {
            HeadLights.SetActive(true);
            DimIndicators.SetActive(true);
        }
        // GameObject.Find returns null when no active object has the name. The scene must
        // therefore contain SpawnPosition, NeedleImg, GearInfoTxt and DamageSlider, or Start
        // throws on the member access.
        Transform SpawnPoint = GameObject.Find("SpawnPosition").transform;

        transform.position = SpawnPoint.position;
        transform.rotation = SpawnPoint.rotation;

        // Replaces whatever targetPitch the inspector held.
        targetPitch = 1.2f;

        NeedleImg = (Image)GameObject.Find("NeedleImg").GetComponent(typeof(Image));
        GearInfoTxt = (Text)GameObject.Find("GearInfoTxt").GetComponent(typeof(Text));
        GearInfoAnimator = (Animator) GearInfoTxt.GetComponent(typeof(Animator));

        // Per-model centre of mass chosen by the object's name. y is set to an absolute height,
        // and z is shifted forward from the Rigidbody's computed centre. A name not in the list
        // keeps the computed centre.
        if (this.transform.name.Equals("Hummer-H1"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.5f, GetComponent<Rigidbody>().centerOfMass.z + 1.1f);
        else if (this.transform.name.Equals("Hummer H2"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, -0.3f, GetComponent<Rigidbody>().centerOfMass.z + 1);
        else if (this.transform.name.Equals("Mitsubishi-L200"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.4f, GetComponent<Rigidbody>().centerOfMass.z + 1.5f);
        else if (this.transform.name.Equals("CamelTrophyDefender"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.8f, GetComponent<Rigidbody>().centerOfMass.z + 1.8f);
        else if (this.transform.name.Equals("FordF150Raptor"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.7f, GetComponent<Rigidbody>().centerOfMass.z + 1);
        else if (this.transform.name.Equals("LandCruiser"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.6f, GetComponent<Rigidbody>().centerOfMass.z + 1);
        else if (this.transform.name.Equals("BMWx5"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.5f, GetComponent<Rigidbody>().centerOfMass.z + 0.8f);
        else if (this.transform.name.Equals("DodgeRam"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.6f, GetComponent<Rigidbody>().centerOfMass.z + 1);
        else if (this.transform.name.Equals("RangeRover"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.6f, GetComponent<Rigidbody>().centerOfMass.z + 1);
        else if (this.transform.name.Equals("LandRoverDefender"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.5f, GetComponent<Rigidbody>().centerOfMass.z + 0.8f);
        else if (this.transform.name.Equals("JeepWrangler"))
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 1.7f, GetComponent<Rigidbody>().centerOfMass.z + 1.25f);

        // Captured after the adjustment above so Update can restore exactly this value.
        BackUpCenterOfMass = GetComponent<Rigidbody>().centerOfMass;

        DamageSlider = (Slider)GameObject.Find("DamageSlider").GetComponent(typeof(Slider));
    }

    /// <summary>
    /// Needle rotation is driven only by Torque below, which is separate from the EngineTorque sent
    /// to the wheels.
    /// </summary>
    Image NeedleImg;

    /// <summary>
    /// Displayed rev value, moved in fixed steps by FixedUpdate. In gear 1 it climbs toward about
    /// 200.
    /// </summary>
    float Torque = 0;
    /// <summary>
    /// Copy of GamePlayGUI.CurrentGear taken each Update and read by FixedUpdate.
    /// </summary>
    int CurrentGear;

    Text GearInfoTxt;
    Animator GearInfoAnimator;
    /// <summary>
    /// True once the gear-info animation has been triggered, or skipped, for the current gear.
    /// </summary>
    bool GearChanged;

    public int powd = 1;

    void Update()
    {

        // Extra downward force for this one model, scaled by the frame's share of a physics step so
        // that each step gets it once at any frame rate.
        if (this.transform.name.Equals("Hummer H2"))
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * -40000 * Time.deltaTime / Time.fixedDeltaTime);

        // Reset every frame, so any drag set elsewhere on this Rigidbody is overwritten.
        GetComponent<Rigidbody>().drag = 1;

        // Gear 4 is reverse. The sign of the input is flipped so the same PowerInput drives the
        // wheels backwards.
        CurrentGear = GamePlayGUI.CurrentGear;

        if (CurrentGear == 4)
            yAxis = -PowerInput;
        else
            yAxis = PowerInput;

        // The pitch rises while either input is non-zero. PitchUpTimer grows by 1.5 per second,
        // so the pitch reaches targetPitch in about 0.67 s.
        if (yAxis > 0 || yAxis < 0 || Input.GetAxis("Vertical") > 0 || Input.GetAxis("Vertical") < 0)
        {
            GetComponent<AudioSource>().pitch = Mathf.Lerp(CurrentPitch, targetPitch, PitchUpTimer);
            PitchUpTimer += Time.deltaTime * 1.5f;
            PitchDownTimer = 0;
        }
        else
        {
            // The falling ramp runs only while the pitch is above 0.8 and interpolates from
            // targetPitch down to 0.8. At 1.5 per second it reaches 0.8 in about 0.67 s and then
            // stops changing.
            if (GetComponent<AudioSource>().pitch > 0.8f)
                if (yAxis == 0 || Input.GetAxis("Vertical") == 0)
                {
                    GetComponent<AudioSource>().pitch = Mathf.Lerp(targetPitch, 0.8f, PitchDownTimer);
                    CurrentPitch = GetComponent<AudioSource>().pitch;
                    PitchDownTimer += Time.deltaTime * 1.5f;
                    PitchUpTimer = 0;
                }
                else if (GetComponent<AudioSource>().pitch == 0.8f)
                    GetComponent<AudioSource>().pitch = 0.8f;
        }

        // eulerAngles.z is in the range 0 to 360, and angles above 200 are folded to their
        // distance from 360. Example: z = 350 gives Roll 10, z = 30 gives 30, and z = 190 stays
        // 190.
        Roll = (int)Mathf.Round(transform.eulerAngles.z <= 200 ? transform.eulerAngles.z : 360 - transform.eulerAngles.z);

        // While slow (absolute world z velocity below 7) and nearly upright (Roll below 25), the
        // centre of mass is dropped to y = 0. Otherwise the Start value is restored. Example:
        // speed 3 with Roll 10 lowers it, while Roll 30 restores it.
        if (Mathf.Abs(GetComponent<Rigidbody>().velocity.z) >= 7 || Roll >= 25 )
            GetComponent<Rigidbody>().centerOfMass = BackUpCenterOfMass;
        else
            GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, 0, GetComponent<Rigidbody>().centerOfMass.z);

        // Must run before the rpm checks below, because it also sets maxRPM and the wheels'
        // friction curves for this gear.
        EngineTorque = SetGearPower(CurrentGear);

        if (GamePlayGUI.CurrentPwrGear == 2)
        {

            // Each wheel is checked on its own. Inside plus or minus maxRPM it gets EngineTorque
            // times yAxis; outside, motor torque is cut. Example in gear 1: a wheel at 60 rpm
            // exceeds 50 and gets none.
            if (FrontRightWheel.rpm <= maxRPM && FrontRightWheel.rpm >= -maxRPM)
            {
                FrontRightWheel.motorTorque = EngineTorque * yAxis;
                FrontRightWheel.brakeTorque = 0;

            }
            else
            {
                FrontRightWheel.motorTorque = 0;
                FrontRightWheel.brakeTorque = 50;
            }

            if (FrontLeftWheel.rpm <= maxRPM && FrontLeftWheel.rpm >= -maxRPM)
            {
                FrontLeftWheel.motorTorque = EngineTorque * yAxis;
                FrontLeftWheel.brakeTorque = 0;
            }
            else
            {
                FrontLeftWheel.motorTorque = 0;
                FrontLeftWheel.brakeTorque = 50;
            }
        }
        else
        {
            // In other power modes the front wheels only steer and brake.
            FrontRightWheel.motorTorque = 0;
            FrontLeftWheel.motorTorque = 0;
        
        }

        if (RearLeftWheel.rpm <= maxRPM && RearLeftWheel.rpm >= -maxRPM)
        {
            RearLeftWheel.motorTorque = EngineTorque * yAxis;
            RearLeftWheel.brakeTorque = 0;
        }
        else
        {
            RearLeftWheel.motorTorque = 0;          
            RearLeftWheel.brakeTorque = 50;
        }

        if (RearRightWheel.rpm <= maxRPM && RearRightWheel.rpm >= -maxRPM)
        {
            RearRightWheel.motorTorque = EngineTorque * yAxis;
            RearRightWheel.brakeTorque = 0;
        }
        else
        {
            RearRightWheel.motorTorque = 0;
            RearRightWheel.brakeTorque = 50;
        }

        FrontLeftWheel.steerAngle = xAxis;
        FrontRightWheel.steerAngle = xAxis;

        // These assignments run after the rpm checks, so every wheel ends the frame with
        // BrakeTorque as its brake torque, including the ones set to 50 above.
        FrontLeftWheel.brakeTorque = BrakeTorque;
        FrontRightWheel.brakeTorque = BrakeTorque;

        RearLeftWheel.brakeTorque = BrakeTorque;
        RearRightWheel.brakeTorque = BrakeTorque;

        // The handbrake holds only the rear wheels at 400, overriding BrakeTorque for them.
        if (isHandBrakeApplied)
        {
            RearLeftWheel.brakeTorque = 400;
            RearRightWheel.brakeTorque = 400;
            // The returned torque is not used here. The call leaves maxRPM at 50 and the
            // first-gear friction curves on all wheels until the next Update calls SetGearPower
            // with the current gear again.
            SetGearPower(1);
        }

        // Any brake torque shows the full indicator lights and, at night, hides the dim ones.
        // Releasing the brake reverses this.
        if (BrakeTorque > 0 )
        {
            SetGearPower(1);
            Indicators.SetActive(true);
            if(AppLevelData.DayNight_Mode == AppLevelData.DayNightMode.NIGHT)
              DimIndicators.SetActive(false);
        }
        else
        {
            Indicators.SetActive(false);
            if (AppLevelData.DayNight_Mode == AppLevelData.DayNightMode.NIGHT)
                DimIndicators.SetActive(true);
        }
        // Exhaust emits at 200 while there is input and at least one wheel spins faster than 40
        // rpm in either direction. Otherwise emission is 0.
        if ((yAxis > 0 | yAxis < 0) && ((Mathf.Abs(FrontRightWheel.rpm) > 40) || (Mathf.Abs(FrontLeftWheel.rpm) > 40) || (Mathf.Abs(RearRightWheel.rpm) > 40) || (Mathf.Abs(RearLeftWheel.rpm) > 40)))
        {
            emitterFirst.maxEmission = 200;
            if (DoubleSilencer)
                emitterSecond.maxEmission = 200;
        }
        else
        {
            emitterFirst.maxEmission = 0;
            if (DoubleSilencer)
                emitterSecond.maxEmission = 0;
        }

        // The brake sound plays once when BrakeTorque is exactly 300, both front wheels are within
        // plus or minus 50 rpm, and at least one of them touches the ground.
        if (BrakeTorque == 300)
            if (FrontLeftWheel.rpm <= 50 && FrontLeftWheel.rpm >= -50)
                if (FrontRightWheel.rpm <= 50 && FrontRightWheel.rpm >= -50){
                    if (BrakeAudioPlayed == false)
            if (FrontLeftWheel.isGrounded == true || FrontRightWheel.isGrounded == true)
            {
                BrakeAudioPlayed = true;
                if (FrontLeftWheel.rpm <= 100 && FrontLeftWheel.rpm >= -100)
                    if (FrontRightWheel.rpm <= 100 && FrontRightWheel.rpm >= -100)
                        GetComponent<AudioSource>().PlayOneShot(BrakeSound);
                    else
                        GetComponent<AudioSource>().PlayOneShot(SmallBrakeSound);
                // Leaves Update early. The reset below would not apply in this frame anyway, since
                // BrakeTorque is 300.
                return;
            }
        }

        // Re-arms the brake sound only on a full release. A partial brake keeps the latch set.
        if (BrakeTorque == 0)
            BrakeAudioPlayed = false;


    }

    /// <summary>
    /// Damage is counted only when the first contact involves a PlayerCollider and neither side is
    /// a WheelCollider or SceneCollider. Every contact is then checked separately for a
    /// SceneCollider.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.contacts.Length > 0)
        {
            ContactPoint contact = collision.contacts[0];

            if (!contact.thisCollider.tag.Equals("WheelCollider")
                && !contact.otherCollider.tag.Equals("WheelCollider")
                && !contact.thisCollider.tag.Equals("SceneCollider")
                && !contact.otherCollider.tag.Equals("SceneCollider"))
                if (contact.thisCollider.tag.Equals("PlayerCollider")
                    || contact.otherCollider.tag.Equals("PlayerCollider"))
                {
                    if (GetComponent<AudioSource>().isActiveAndEnabled)
                        GetComponent<AudioSource>().PlayOneShot(CrashSound);
                    // Adds the impact speed to the slider. Example: hits of 120 and 90 bring it to
                    // 210, which passes 200 and sets the game state to WRECKED.
                    DamageSlider.value += Mathf.Abs(collision.relativeVelocity.magnitude);

                    if (DamageSlider.value >= 200)
                        GamePlayGUI.gameState = GameState.WRECKED;
                }
        }
        // Touching a SceneCollider on any contact point, not only the first, raises the
        // blocking-text flag in GamePlayGUI.
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag.Equals("SceneCollider") || contact.thisCollider.tag.Equals("SceneCollider"))
                GamePlayGUI.AnimateBlockingTxt = true;
        }
    }

    /// <summary>
    /// In FixedUpdate, Time.deltaTime returns the fixed step, so the timer counts physics time.
    /// With a step of at least 0.01 s the needle updates on every call.
    /// </summary>
    void FixedUpdate()
    {
        if (yAxis != 0)
        {
            TorqueDelay_Timer += Time.deltaTime;
            if (TorqueDelay_Timer >= TorqueDelay)
            {
                TorqueDelay_Timer = 0;
                //*************************First Gear************************
                if (CurrentGear == 1)
                {
                    // Gear 1 raises Torque by 2.8 per tick until it reaches 200, then lowers it by
                    // 1, so it hovers just around 200. From 0 it takes 72 ticks to reach 201.6,
                    // then moves to 200.6, 199.6, 202.4 and so on.
                    if (Torque < 200)
                        Torque += 2.8f;
                    else if (Torque >= 200)
                        Torque -= 1;
                }



                //********************************************************
                //****************************Second Gear ****************************

                if (CurrentGear == 2)
                {
                    // Gear 2 picks a ceiling from the rpm of both rear wheels: below 45 the needle
                    // aims at 90, then 130, 150, 170 and 200 in the higher bands. The bands use
                    // strict bounds, so an rpm of exactly 45, 75, 150 or 180, or rear wheels in
                    // different bands, leaves Torque unchanged for that tick.
                    if (RearRightWheel.rpm < 45 && RearLeftWheel.rpm < 45)
                    {
                        if (Torque < 90)
                            Torque += 0.9f;
                        else if (Torque >= 90)
                            Torque -= 1;
                        // Starts the gear-info animation once per gear and schedules DisableAnim
                        // by name one second later. Invoke needs the string to match the method
                        // name.
                        if (!GearChanged)
                        {
                            GearChanged = true;
                            GearInfoAnimator.SetBool("Start", true);
                            Invoke("DisableAnim", 1);
                        }

                    }
                    else if (RearRightWheel.rpm > 45 && RearRightWheel.rpm < 75 && RearLeftWheel.rpm > 45 && RearLeftWheel.rpm < 75)
                    {
                        // Marks the gear as handled, so dropping back below 45 rpm in the same
                        // gear does not start the animation.
                        GearChanged = true;
                        if (Torque < 130)
                            Torque += 0.9f;
                        else if (Torque >= 130)
                            Torque -= 1;

                    }
                    else if (RearRightWheel.rpm > 75 && RearRightWheel.rpm < 150 && RearLeftWheel.rpm > 75 && RearLeftWheel.rpm < 150)
                    {
                        if (Torque < 150)
                            Torque += 0.7f;
                        else if (Torque >= 150)
                            Torque -= 1;
                    }
                    else if (RearRightWheel.rpm > 150 && RearRightWheel.rpm < 180 && RearLeftWheel.rpm > 150 && RearLeftWheel.rpm < 180)
                    {
                        if (Torque < 170)
                            Torque += 0.5f;
                        else if (Torque >= 170)
                            Torque -= 1;
                    }
                    else if (RearRightWheel.rpm > 180 && RearLeftWheel.rpm > 180)
                    {
                        if (Torque < 200)
                            Torque += 0.4f;
                        else if (Torque >= 200)
                            Torque -= 1;
                    }
                }
                //****************************Third Gear **************************
                else if (CurrentGear == 3)
                {
                    // Gear 3 follows the same pattern with higher rpm bands (180, 220, 280) and
                    // smaller steps, starting with a ceiling of 50.
                    if (RearRightWheel.rpm < 180 && RearLeftWheel.rpm < 180)
                    {
                        if (Torque < 50)
                            Torque += 0.2f;
                        else if (Torque >= 50)
                            Torque -= 1;
                        if (!GearChanged)
                        {
                            GearChanged = true;
                            GearInfoAnimator.SetBool("Start", true);
                            Invoke("DisableAnim", 1);
                        }
                    }
                    else if (RearRightWheel.rpm > 180 && RearRightWheel.rpm < 220 && RearLeftWheel.rpm > 180 && RearLeftWheel.rpm < 220)
                    {
                        GearChanged = true;
                        if (Torque < 70)
                            Torque += 0.32f;
                        else if (Torque >= 70)
                            Torque -= 1;

                    }
                    else if (RearRightWheel.rpm > 220 && RearRightWheel.rpm < 280 && RearLeftWheel.rpm > 220 && RearLeftWheel.rpm < 280)
                    {
                        if (Torque < 150)
                            Torque += 0.3f;
                        else if (Torque >= 150)
                            Torque -= 1;
                    }
                    else if (RearRightWheel.rpm > 280 && RearLeftWheel.rpm > 280)
                    {
                        if (Torque < 200)
                            Torque += 0.4f;
                        else if (Torque >= 200)
                            Torque -= 1;
                    }
                }
                //*************************Reverse Gear*********************
                else if (CurrentGear == 4 )
                {
                    // Reverse climbs fast toward a ceiling of 100.
                    if (Torque < 100)
                        Torque += 2.6f;
                    else if (Torque >= 100)
                        Torque -= 1;
                }
                 
                // The needle angle is 135 minus Torque: 0 points at 135 degrees, 100 at 35, and
                // 200 at -65, which Unity stores as 295.
                float RotVal = -Torque + 135;
                // The rotation is read and written back through a copy, because the eulerAngles of
                // a Quaternion can only be changed on a local value.
                Quaternion RotationQuat = NeedleImg.transform.rotation;

                Vector3 angles = RotationQuat.eulerAngles;
                angles.z = RotVal;
                RotationQuat.eulerAngles = angles;

                NeedleImg.transform.rotation = RotationQuat;
            }

            // Runs after the tick, so a new gear is seen on this call and its animation can start
            // on the next needle tick.
            if (PrevGear != CurrentGear)
                GearChanged = false;
            PrevGear = CurrentGear;
        }

        //For Decreasing Torque when no user input
        else
        {
            TorqueDelay_Timer += Time.deltaTime;
            if (TorqueDelay_Timer >= TorqueDelay)
            {
                TorqueDelay_Timer = 0;
                // Without input the needle falls by 2 per tick. From an odd value such as 1, it
                // stops at -1, one step past zero.
                if (Torque > 0)
                    Torque -= 2;

                float RotVal = -Torque + 135;
                Quaternion RotationQuat = NeedleImg.transform.rotation;

                Vector3 angles = RotationQuat.eulerAngles;
                angles.z = RotVal;
                RotationQuat.eulerAngles = angles;

                NeedleImg.transform.rotation = RotationQuat;
            }
        }
    }

    /// <summary>
    /// Called one second after the animation starts, through Invoke in FixedUpdate.
    /// </summary>
    public void DisableAnim()
    {
        GearInfoAnimator.SetBool("Start", false);
    }


    /// <summary>
    /// Returns the torque for a gear and, as side effects, sets maxRPM and all eight friction
    /// curves. Gears 1 and 4 share the same settings. Any other number returns 0 and changes
    /// nothing.
    /// </summary>
    public float SetGearPower(int gear)
    {
        float ReturnTorque = 0;
        switch (gear)
        {
            case (1):
                ReturnTorque = wheelSettings[0].mTorque;
                maxRPM = 50;
                FrontRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                FrontLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                RearRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                RearLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                // Sideways grip uses fixed values in every gear, independent of wheelSettings.
                FrontRightWheel.sidewaysFriction = GetWheelFrictionCurve(1,20000,2,10000,3);
                FrontLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;

                break;
            case (2):
                // If either rear wheel turns at 45 rpm or more, gear 2 delivers 60% of its torque;
                // with both below 45 it delivers full torque. Example: mTorque 500 and a rear
                // wheel at 60 rpm gives 300.
                if (RearRightWheel.rpm >= 45 || RearLeftWheel.rpm >= 45)
                    ReturnTorque = wheelSettings[1].mTorque*0.6f;
                else if (RearRightWheel.rpm > 50 && RearRightWheel.rpm < 75 && RearLeftWheel.rpm > 50 && RearLeftWheel.rpm < 75)
                    ReturnTorque = wheelSettings[1].mTorque*0.85f;
                else
                    ReturnTorque = wheelSettings[1].mTorque;

                maxRPM = 200;
                FrontRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                FrontLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                RearRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                RearLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                FrontRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3);
                FrontLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                break;
            case (3):
                // Gear 3 drops to 40% once either rear wheel reaches 180 rpm, so mTorque 500 gives
                // 200. Its torque comes from index 2, but its friction comes from index 1.
                if (RearRightWheel.rpm >= 180 || RearLeftWheel.rpm >= 180)
                    ReturnTorque = wheelSettings[2].mTorque*0.4f;
                else if (RearRightWheel.rpm >= 200 && RearRightWheel.rpm < 280 && RearLeftWheel.rpm >= 200 && RearLeftWheel.rpm < 280)
                    ReturnTorque = wheelSettings[2].mTorque*0.85f;
                else
                    ReturnTorque = wheelSettings[2].mTorque;

                maxRPM = 360;
                FrontRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                FrontLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                RearRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                RearLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[1].mExtremumSlip, wheelSettings[1].mExtremumValue, wheelSettings[1].mAsymptoteSlip, wheelSettings[1].mAsymptoteValue, wheelSettings[1].mStiffness);
                FrontRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3);
                FrontLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                break;
            case (4):
                ReturnTorque = wheelSettings[0].mTorque;
                maxRPM = 50;
                FrontRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                FrontLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                RearRightWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                RearLeftWheel.forwardFriction = GetWheelFrictionCurve(wheelSettings[0].mExtremumSlip, wheelSettings[0].mExtremumValue, wheelSettings[0].mAsymptoteSlip, wheelSettings[0].mAsymptoteValue, wheelSettings[0].mStiffness);
                FrontRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3);
                FrontLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearRightWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                RearLeftWheel.sidewaysFriction = GetWheelFrictionCurve(1, 20000, 2, 10000, 3); ;
                break;
        }

        return ReturnTorque;
    }

    /// <summary>
    /// WheelFrictionCurve is a struct, so each call returns a fresh value. Callers must assign it
    /// to the collider property for it to take effect.
    /// </summary>
    public WheelFrictionCurve GetWheelFrictionCurve(float ExtremumSlip, float ExtremumValue, float AsymptoteSlip, float AsymptoteValue, float Stiffness)
    {
        WheelFrictionCurve SetFriction = new WheelFrictionCurve();

        SetFriction.extremumSlip = ExtremumSlip;
        SetFriction.extremumValue = ExtremumValue;
        SetFriction.asymptoteSlip = AsymptoteSlip;
        SetFriction.asymptoteValue = AsymptoteValue;
        SetFriction.stiffness = Stiffness;

        return SetFriction;
    }

}
