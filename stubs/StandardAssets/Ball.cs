// Stand-in for Unity's sample assets (Ball, ThirdPersonCharacter, Joystick, Button): not the real package.
using UnityEngine;

public class Ball : MonoBehaviour
{
	public float movePower = 5;
	public float jumpPower = 2;

	public void Move(Vector3 moveDirection, bool jump)
	{
		rigidbody.AddForce(moveDirection * movePower);
		if (jump && transform.position.y <= 0.01f)
		{
			rigidbody.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
		}
	}
}

public class ThirdPersonCharacter : MonoBehaviour
{
}

public class Joystick : MonoBehaviour
{
}

public class Button : MonoBehaviour
{
}
