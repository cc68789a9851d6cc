using UnityEngine;

/// <summary>
/// Braking zone class.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

	/// <summary>
	/// Speed an AI car is meant to slow to inside this zone.
	/// </summary>
	public float targetSpeed = 50f;

}
