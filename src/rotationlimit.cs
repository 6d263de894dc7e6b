using UnityEngine;

/// <summary>
/// The player's look, on the camera: a moving touch turns the view by its deltaPosition, yaw freely
/// and pitch within 60 degrees up or down. Nothing turns while paused or after the level has ended.
/// </summary>
public class rotationlimit : MonoBehaviour
{
	public static bool paused, levelend;
	const float degreesPerPixel = 0.2f, pitchLimit = 60;
	float yaw, pitch;

	void Start ()
	{
		// A new mission starts unpaused and not ended.
		paused = levelend = false;
		yaw = transform.localEulerAngles.y;
	}

	void Update ()
	{
		if (paused || levelend)
			return;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch (i);
			if (touch.phase == TouchPhase.Moved)
			{
				yaw += touch.deltaPosition.x * degreesPerPixel;
				pitch = Mathf.Clamp (pitch - touch.deltaPosition.y * degreesPerPixel, -pitchLimit, pitchLimit);
				transform.localEulerAngles = new Vector3 (pitch, yaw, 0);
			}
		}
	}
}
