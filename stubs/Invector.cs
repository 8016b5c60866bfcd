// Stand-in for Invector's third-person controller (Invector, Invector.CharacterController):
// the motor's health and stamina.
using UnityEngine;

namespace Invector
{
	public class vThirdPersonMotor : MonoBehaviour
	{
		public float currentHealth = 100f;
		public float currentStamina = 100f;
	}
}

namespace Invector.CharacterController
{
	public class vThirdPersonController : vThirdPersonMotor { }
}
