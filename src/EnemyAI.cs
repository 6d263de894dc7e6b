/*
 * Runs a ranged enemy that faces the player, shoots arrows on a timer and can be killed for cash.
 * Update freezes it during pause, shop, level fail or clear, then picks a behaviour from the
 * distance to the player. startAttack schedules fireArrow and a reset with Invoke; fireArrow
 * spawns an arrow at a child bone, addForceNow releases it, and LateUpdate flies it forward. death
 * plays the death clip, retags the object and schedules its destruction.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour 
{
	private GameObject player;
	private GameObject arrow;
	private int speed = 15;
	public GameObject arrowprefab;
	public GameObject myarrorw;

	private bool shootarrow;
	private bool attack;
	private bool moveArrow;

	public AnimationClip attackAnim, idleAnim, deathAnim,walkAnim; 
	public GameObject target;
	public AudioClip arrowRelease;
	private bool once,deathbool;
	private Animation anim;
	private bool isgrounded;
	private Vector3 temp;
	private NavMeshAgent navAgent;
	private AudioSource audiosource;

	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");

		shootarrow = attack = moveArrow = false;
		once = deathbool = false;

		anim = GetComponent<Animation>();
		isgrounded = false;

		audiosource = gameObject.GetComponent<AudioSource>();
		// PlayerPrefs.GetFloat returns 0 when soundVol was never saved, which leaves this enemy
		// silent.
		audiosource.volume = PlayerPrefs.GetFloat("soundVol");

		navAgent = GetComponent<NavMeshAgent>();
	}
	
	
	void Update () 
	{
		if(GameManager.levelfail || GameManager.levelclear || GameManager.isPause || GameManager.isShop)
			anim.enabled = false;
		else 
			anim.enabled = true;

		if(deathbool|| GameManager.levelfail || GameManager.levelclear || GameManager.isPause || GameManager.isShop)
		{
			if(navAgent)
				navAgent.Stop();
			return;
		}

		// Between 25 and 27 units only enemies under a parent named group close in; nearer enemies
		// stop and attack, and anything at 27 or beyond, or at exactly 25, idles.
		if(Vector3.Distance(transform.position,player.transform.position) < 27 && Vector3.Distance(transform.position,player.transform.position) > 25)
		{
			if(transform.parent.name == "group")
			{
				// A Slerp factor of deltaTime*9 covers about 15% of the remaining turn per frame
				// at 60 fps; the euler reset keeps only yaw.
				transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation (player.transform.position - transform.position ), Time.deltaTime * 9);
				transform.eulerAngles = new Vector3 (0 , transform.eulerAngles.y,0);
				navAgent.destination = player.transform.position;
				navAgent.Resume();
			}
		}
		else if(Vector3.Distance(transform.position,player.transform.position) < 25)
		{
			transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation (player.transform.position - transform.position ), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3 (0 , transform.eulerAngles.y,0);
			startAttack();
			if(navAgent)
				navAgent.Stop();
		}
		else
		{
			stayidle();
			if(navAgent)
				navAgent.Stop();
		}
	}

	void startAttack()
	{
		if(!attack)
		{
			if(!deathbool)
				anim.Play(attackAnim.name, PlayMode.StopAll);
			
			myarrorw.SetActive(true);

			shootarrow = true;
			attack = true;
			// The attack flag blocks new attacks until startattackAgain clears it 5 seconds later,
			// so at most one arrow flies per 5 seconds; a shot skipped by a pause is not retried
			// until then.
			Invoke("fireArrow",1.8f);
			Invoke("startattackAgain",5f);
		}
	}

	void OnCollisionStay(Collision col)
	{
		if(col.gameObject.tag.Equals("Terrain"))
		{
			isgrounded = true;
		}
	}
	void OnCollisionExit(Collision col)
	{
		isgrounded = false;
	}

	void LateUpdate()
	{
		if(deathbool || GameManager.isPause || GameManager.levelfail || GameManager.levelclear || GameManager.isShop)
			return;
		if(moveArrow && arrow)
		{
			arrow.transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}
	void fireArrow()
	{
		if(deathbool || GameManager.isPause || GameManager.levelfail || GameManager.levelclear || GameManager.isShop)
			return;
		// Keeps the new arrow still until addForceNow sets moveArrow 0.2 seconds later.
		moveArrow = false;
		arrow = Instantiate(arrowprefab,transform.position,transform.rotation)as GameObject;
		arrow.transform.parent = transform.FindChild("skeleton_archer_arrow");
		arrow.transform.localPosition = new Vector3(0,0,0);
		arrow.transform.localEulerAngles = new Vector3(0,0 ,0);

		arrow.transform.LookAt(target.transform.position);

		myarrorw.SetActive(false);

		Invoke("addForceNow",0.2f);
	}
	
	void addForceNow()
	{
		if(deathbool || GameManager.isPause || GameManager.levelfail || GameManager.levelclear || GameManager.isShop)
			return;
		// The moveArrow check keeps the release sound to a single play for each arrow.
		if(!moveArrow)
		{
			audiosource.PlayOneShot(arrowRelease, 2F);
			moveArrow = true;
		}
	}

	void startattackAgain()
	{
		attack = false;
	}
	void stayidle()
	{
		if(!deathbool)
			anim.Play(idleAnim.name, PlayMode.StopAll);
	}

	public void death()
	{
		deathbool = true;
		anim.Play(deathAnim.name, PlayMode.StopAll);

		Invoke("untagged",0.15f);
		Destroy(gameObject,1.6f);
	}

	void untagged()
	{
		gameObject.tag = "Untagged";
		GameManager.cash +=50;
		// Cancels a second pending untagged from a repeated death call, so overlapping calls pay
		// 50 cash once.
		CancelInvoke("untagged");
	}
}
