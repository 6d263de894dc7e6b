/*
 * Moves a CharacterController around a cycle of waypoints collected by tag in Start and keyed by
 * their WaypointScript index. Each Update while walking calls Walk, which pushes the body forward
 * and turns its yaw toward the current waypoint via Move. On arrival Walk moves to the next
 * waypoint. Waypoints 0 and 1 instead set rotating or waiting, so Update launches a coroutine that
 * advances and re-enables walking a frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController))]
public class CamMovement : MonoBehaviour {
	private CharacterController _controller;
	private Transform _transform;
	private Vector3 moveDirection;

	public float speed = 5f;
	private float maxRotSpeed = 200f;
	private float minTime = .1f;
	private float velocity;

    /// <summary>
    /// Squared-distance threshold: 20 places arrival within about 4.47 units.
    /// </summary>
    private float range; // minimum range
    private int index;
    public string strTag;
    private Dictionary<int, Transform> waypoint = new Dictionary<int, Transform>();
    private bool walking;
    private bool waiting;
    private bool rotating;
    private bool isWaiting;
    private bool isRotating;

    void Start () {
        _controller = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();

        if (string.IsNullOrEmpty(strTag)) {
            Debug.LogError("No waypoint tag given");
        }

        index = 0;
        range = 20f;

        GameObject[] wayPoints = GameObject.FindGameObjectsWithTag(strTag);
        foreach (GameObject obj in wayPoints)
        {
            WaypointScript script = obj.GetComponent<WaypointScript>();
            // Fails on a repeated index; the indices should cover 0 to Count-1 so that every index
            // NextIndex produces exists as a key.
            waypoint.Add(script.index, obj.transform);
        }

        walking = true;
        waiting = false;
        rotating = false;

        isWaiting = false;
        isRotating = false;
    }
	
	void Update () {
        if (walking )
        {
            if (!isWaiting && !isRotating)
            {
                Walk();
            }
        }
        else if (rotating)
        {
            StartCoroutine(RotateWait());
            rotating = false;
        }
        else if (waiting)
        {
            StartCoroutine(Wait());
            waiting = false;
        }
    }

    void Walk()
    {
        // sqrMagnitude avoids a square root, so range is compared as a squared value.
        if ((_transform.position - waypoint[index].position).sqrMagnitude > range)
        {
            Move(waypoint[index]);
        }
        else
        {
            // Only waypoints 0 and 1 pass through a coroutine; every other index advances in the
            // same frame it is reached.
            switch (index)
            {
                case 0:
                    walking = false;
                    rotating = true;
                    isRotating = true;
                    break;
                case 1:
                    walking = false;
                    waiting = true;
                    isWaiting = true;
                    break;
                default:
                    NextIndex();
                    break;
            }
        }
    }

    void Move(Transform target)
    {
        moveDirection = _transform.forward;
        moveDirection *= speed;

        _transform.position = new Vector3(_transform.position.x, target.transform.position.y, _transform.position.z);
        _controller.Move(moveDirection * Time.deltaTime);

        Vector3 targetAngles = Quaternion.LookRotation(target.position - _transform.position).eulerAngles;
        Vector3 currentAngles = _transform.rotation.eulerAngles;
        // SmoothDampAngle keeps its state in velocity between frames, with minTime as the
        // approximate time to reach the target yaw.
        _transform.rotation = Quaternion.Euler(currentAngles.x, Mathf.SmoothDampAngle(currentAngles.y, targetAngles.y, ref velocity, minTime, maxRotSpeed), currentAngles.z);
    }

    void NextIndex()
    {
        index++;
        if (index == waypoint.Count)
        {
            index = 0;
        }
    }

    IEnumerator RotateWait()
    {
        yield return new WaitForSeconds(0);
        walking = true;
        isRotating = false;
        NextIndex();
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0);
        walking = true;
        isWaiting = false;
        NextIndex();
    }

}
