using UnityEngine;

public class car : MonoBehaviour
{
	public static float VehicleTemperature;
	public static int VehicleSpeedValue;
	const float TopSpeed = 60f;
	const float Acceleration = 10f;
	const float HeatRate = 2f;
	const float CoolRate = 4f;
	const float DryTorque = 1f;
	const float WetTorque = 0.5f;
	float torque = DryTorque;
	float speed;

	void Start ()
	{
		// Both values are static and outlive a scene, so a retry must not begin overheated.
		VehicleTemperature = 0;
		VehicleSpeedValue = 0;
	}

	void Update ()
	{
		float throttle = System.Math.Clamp(Input.GetAxis("Vertical"), 0f, 1f);
		// The speed moves toward the throttle's share of the top speed, faster with more torque.
		float step = Acceleration * torque * Time.deltaTime;
		speed = System.Math.Clamp(throttle * TopSpeed, speed - step, speed + step);
		VehicleSpeedValue = (int)speed;
		// Held throttle heats the engine, faster on wet ground's lower torque: full throttle on dry
		// ground reaches 80 after 40 s and 100 after 50 s. Released, it cools down.
		if (throttle > 0)
		{
			VehicleTemperature += throttle * HeatRate * DryTorque / torque * Time.deltaTime;
		}
		else
		{
			VehicleTemperature -= CoolRate * Time.deltaTime;
		}
		VehicleTemperature = System.Math.Clamp(VehicleTemperature, 0f, 100f);
	}

	public void ChangeTorqueValue()
	{
		// Switches between dry and wet ground; VehcileMassModifier calls it on entering and leaving.
		torque = torque == DryTorque ? WetTorque : DryTorque;
	}
}
