/*
 * Spins the camera about the vertical axis at 10 degrees per second.
 */
using UnityEngine;

public class TitleCamera : MonoBehaviour
{
		const float rotSpeed = 10.0f;

		void Update ()
		{
				var euler = transform.eulerAngles;

				euler.y += rotSpeed * Time.deltaTime;

				transform.eulerAngles = euler;
		}
}
