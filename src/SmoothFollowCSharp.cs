/*
 * Copies the target's position onto this object each LateUpdate, after Update calls, with no
 * smoothing.
 */
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{
	public Transform target;

	private void Start()
	{
	}

	private void LateUpdate()
	{
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z);
	}
}
