/*
 * Toggles walking by gaze. While the pitch is above 30 and below 300 degrees, a 5-unit ray from
 * the centre of the main camera's view that hits a bridges collider flips the static isMove flag.
 * Two planes then flash to show whether moving stopped or resumed.
 */
using UnityEngine;

public class walknstop : MonoBehaviour {
    
	RaycastHit hit;
	Ray ray;
	public GameObject cam;
	float notedTime;
    public static bool isMove = true;

	public static bool changeColor;
	public GameObject myPlane;
	public GameObject myPlane2;

	void Start () {
        isMove = true;
	}
	
	void Update () {
		
		if (changeColor)
		{
			myPlane.SetActive (false);
			myPlane2.SetActive (true);
			changeColor  = false;
		}

		// A pitch of 30 degrees or less hides both planes every frame, cutting off any flash in
		// progress.
		if ((transform.eulerAngles.x <= 30))
		{
			myPlane.SetActive (false);
			myPlane2.SetActive (false);
			
		}

		if ((transform.eulerAngles.x > 30)) {
            if (transform.eulerAngles.x < 300) {
                ray.origin = cam.transform.position;
                ray.direction = cam.transform.forward;
                ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));

                if (Physics.Raycast (ray, out hit, 5)) {
                    Vector3 camPos = cam.transform.position;
                    Debug.DrawLine (camPos, hit.point, Color.blue);
                    if (hit.collider.tag == "bridges") {
                        // notedTime is refreshed on every frame the bridge is hit, so holding the
                        // gaze never toggles again; at 60 fps the gap is about 0.017 s against a
                        // 0.033 s threshold, so a new toggle needs the gaze to leave and return.
                        if (Time.time - notedTime > Time.deltaTime * 2) {
                            isMove = !isMove;
                            // Stopping shows myPlane, and after 0.6 s Update swaps it for
                            // myPlane2; resuming shows myPlane2, then myPlane alone after 0.4 s,
                            // then neither after another 0.4 s.
                            if (!isMove) {
                                myPlane.SetActive (true);
                                Invoke ("boolTrue", 0.6f);

                            } else {
                                myPlane2.SetActive (true);
                                Invoke ("changePlaneColor", 0.4f);
                            }
                        }
                        notedTime = Time.time;
                    }
                }
            }
		}
	}

	void boolTrue()
	{
		changeColor = true;
	}

	void changePlaneColor()
	{
		myPlane.SetActive (true);
		myPlane2.SetActive (false);
		Invoke ("Reset",0.4f);
	}

	void Reset()
	{
		myPlane.SetActive (false);
		myPlane2.SetActive (false);
	}
}
