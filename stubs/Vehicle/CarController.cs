// Stand-in for the vehicle library's controller base: each physics step it asks the derived
// controller for its input and moves the car with a plain model (speed from throttle and brake,
// turning from steer), instead of the library's wheel and engine simulation.
using UnityEngine;

public abstract class CarController : MonoBehaviour
{
    public Drivetrain drivetrain;
    public float brake;
    public bool smoothInput = true;
    public bool steerAssistance = true;
    public bool ABS = true;
    public bool TCS = true;
    public float steerTime = 0.1f;

    // m/s² at full throttle, m/s² at full brake, degrees a second at full steer.
    const float acceleration = 4f, braking = 10f, turn_rate = 90f;

    protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

    void FixedUpdate()
    {
        if (!drivetrain) drivetrain = GetComponent<Drivetrain>();
        Rigidbody body = GetComponent<Rigidbody>();
        float dt = Time.deltaTime;
        drivetrain.velo = Vector3.Dot(body.velocity, transform.forward);
        GetInput(out float throttle, out float brake_input, out float steer, out float handbrake, out float clutch, out bool start_engine, out int gear);
        drivetrain.gear = gear;
        // An automatic gearbox engages first gear (2) from neutral or reverse once the throttle is pressed.
        if (drivetrain.automatic && throttle > 0f && drivetrain.gear < 2) drivetrain.gear = 2;
        if (drivetrain.autoReverse && Mathf.Abs(drivetrain.velo) < 0.5f)
        {
            if (brake_input > 0f && throttle <= 0f) drivetrain.gear = 0;
            else if (throttle > 0f && drivetrain.gear == 0) drivetrain.gear = 2;
        }
        if (drivetrain.autoReverse && drivetrain.gear == 0)
        {
            float pedal = throttle;
            throttle = brake_input;
            brake_input = pedal;
        }
        // Gear 0 is reverse, 1 neutral, 2 and up forward; a zero ratio gives no drive.
        int g = Mathf.Clamp(drivetrain.gear, 0, drivetrain.gearRatios.Length - 1);
        float direction = drivetrain.gearRatios[g] == 0f || g == 1 ? 0f : g == 0 ? -1f : 1f;
        float v = drivetrain.velo + acceleration * throttle * (1f - clutch) * direction * dt;
        float slowing = (braking * brake_input + 0.3f + 0.01f * Mathf.Abs(v)) * dt;
        v = Mathf.Abs(v) <= slowing ? 0f : v - (v < 0f ? -slowing : slowing);
        Vector3 heading = transform.eulerAngles;
        heading.y += steer * turn_rate * Mathf.Clamp01(Mathf.Abs(v) / 5f) * (v < 0f ? -1f : 1f) * dt;
        transform.eulerAngles = heading;
        body.velocity = transform.forward * v;
        drivetrain.velo = v;
        drivetrain.throttle = throttle;
        drivetrain.rpm = Mathf.Min(drivetrain.maxRPM, 900f + Mathf.Abs(v) * 100f);
        brake = brake_input;
    }
}

/// <summary>The keyboard controller: the Vertical axis gives throttle above 0 and brake below, Horizontal steers.</summary>
public class AxisCarController : CarController
{
    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        float vertical = Input.GetAxis("Vertical");
        throttleInput = Mathf.Max(0f, vertical);
        brakeInput = Mathf.Max(0f, -vertical);
        steerInput = Input.GetAxis("Horizontal");
        handbrakeInput = 0f;
        clutchInput = 0f;
        startEngineInput = false;
        targetGear = drivetrain.gear;
    }
}
