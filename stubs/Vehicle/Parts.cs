// Stand-ins for the vehicle library's other parts: the drivetrain's state, the axles' grip, the
// controller switch, and the sound, wheel, skidmark and camera components, which keep their
// settings and make no sound or picture.
using System;
using System.Linq;
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
    public float velo;
    public int gear = 2;
    public float[] gearRatios = { -3.2f, 0f, 3.2f, 2.1f, 1.5f, 1.2f, 1f };
    public float shiftDownRPM = 2000f;
    public bool canStall = true;
    public bool automatic;
    public bool autoReverse;
    public float throttle;
    public float rpm;
    public float maxRPM = 7000f;
    public float maxPower = 200f;
    public GameObject light;
}

[Serializable]
public class Axle
{
    public float sidewaysGripFactor = 1f;
    public float forwardGripFactor = 1f;
    public float brakeFrictionTorque = 1500f;
}

public class Axles : MonoBehaviour
{
    public Axle frontAxle;
    public Axle rearAxle;
}

public class CarDynamics : MonoBehaviour
{
    public Skidmarks skidmarks;

    /// <summary>"mobile", "mouse" or "axis" enables that controller and disables the others; "external" disables them all.</summary>
    public void SetController(string controller)
    {
        string wanted = controller == "mobile" ? "MobileCarController" : controller == "mouse" ? "MouseCarController" : controller == "axis" ? "AxisCarController" : null;
        foreach (CarController c in gameObject.components.OfType<CarController>()) c.enabled = c.GetType().Name == wanted;
    }
}

public class SoundController : MonoBehaviour
{
    public bool enable;
    public bool inicilize_sounds;
    public AudioClip engineThrottle;
    public AudioClip engineNoThrottle;
    public float engineThrottleVolume = 1f;
    public float engineNoThrottleVolume = 1f;
    public AudioClip ABSTrigger;
    public AudioClip shiftTrigger;
    public float crashHighVolume = 1f;
    public AudioClip crashHiSpeed;
    public AudioClip crashLowSpeed;
}

public class Wheel : MonoBehaviour
{
    public float radius = 0.34f;
}

public class Skidmarks : MonoBehaviour { }

public class CarCameras : MonoBehaviour
{
    public Transform target;
}

public class CarCamerasController : MonoBehaviour { }
