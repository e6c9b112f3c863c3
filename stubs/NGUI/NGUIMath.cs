// Stand-in for NGUI written for this project.
using UnityEngine;

// Exponential approach and damping, exact over any time step, so the result does not depend on
// the frame rate.
public static class NGUIMath
{
	// The share of the remaining gap closed in deltaTime.
	public static float SpringLerp(float strength, float deltaTime)
	{
		return 1f - Mathf.Exp(-strength * deltaTime);
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return Mathf.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	// Decays velocity (units a second) over deltaTime and returns the distance it covers meanwhile.
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		float keep = Mathf.Exp(-strength * deltaTime);
		Vector3 moved = velocity * ((1f - keep) / strength);
		velocity *= keep;
		return moved;
	}
}
