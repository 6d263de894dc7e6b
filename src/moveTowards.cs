/*
 * Makes an object turn toward the Player-tagged object and walk toward it at 2 units per second
 * while it is within 5 units, and leaves it still otherwise.
 */
using UnityEngine;

public class moveTowards : MonoBehaviour {

    public Transform target;
    float speed = 2f;
  
	// Use this for initialization
	void Start () {
	    target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
      
       
            if (Vector3.Distance(transform.position, target.transform.position) < 5f)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 9);
                // Only yaw is kept, so the object turns on the ground plane without tilting toward
                // a higher or lower target.
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
           
            }
       
	}
}
