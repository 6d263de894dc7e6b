/*
 * Two seconds after Start, hides the first child of the object named explosion.
 */
using UnityEngine;

public class destroyexplosion : MonoBehaviour
{
	private GameObject explosioneffect;

	private void Start()
	{
		explosioneffect = GameObject.Find("explosion");
		Invoke("destroyme", 2f);
	}

	private void destroyme()
	{
		explosioneffect.transform.GetChild(0).gameObject.SetActive(false);
	}
}
