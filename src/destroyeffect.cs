/*
 * Destroys its own game object ten seconds after it starts.
 */
using UnityEngine;

public class destroyeffect : MonoBehaviour
{
	private void Start()
	{
		Invoke("destroyEffect", 10f);
	}

	private void destroyEffect()
	{
		Destroy(gameObject, 0f);
	}
}
