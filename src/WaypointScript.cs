/*
 * Stores one public integer index on the object it is attached to.
 */
using UnityEngine;

public class WaypointScript : MonoBehaviour
{
	public int index;
}
