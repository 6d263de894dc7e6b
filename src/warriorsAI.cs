/*
 * Enemy AI for two kinds of enemy: warrior-tagged objects drive an Animator through its
 * playerState integer, and others play legacy Animation clips. Each frame it freezes while the
 * enemy is dead or while the game is failed, cleared, paused or in the shop. Otherwise it picks by
 * distance to the Player: chase with the NavMeshAgent, face and attack, or idle. death is called
 * from outside, for example by missile explosions, and removes the enemy after rewarding cash.
 */
using UnityEngine;

public class warriorsAI : MonoBehaviour {

	public float attackDist = 20f;
	GameObject player;
	NavMeshAgent navAgent;
	Animator anim;
    Vector3 TargetDirection;
	RaycastHit MyHit;
	bool deathbol = false;
	public AudioClip swordhitSound;
    public AudioClip playergethit;
	bool Hitbool;
    bool playergethitbool = true;
	bool once;
    bool isgrounded = false;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AnimationClip crawlAnim;
	Animation Anim_new;
	float distToGround;
	AudioSource audiosource;
    Vector3 temp;
	int layermask = 1 << 8;
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		if (this.gameObject.tag.Equals ("warrior")) {
			anim = GetComponent<Animator>();
		}
		navAgent = GetComponent<NavMeshAgent>();
		once = deathbol = false;
		layermask = 1 << 8;
        playergethitbool = Hitbool = true;
	    isgrounded = false;
		if (!this.gameObject.tag.Equals ("warrior")) {
			Anim_new = GetComponent<Animation>();
		}
		audiosource = this.gameObject.GetComponent<AudioSource> ();
		audiosource.volume = PlayerPrefs.GetFloat ("soundVol");
	  
	}

	void Update () {
		// Disabling the Animator freezes the warrior's pose while the game is halted;
		// legacy-animated enemies have no Animator and skip this.
		if (anim) {
			if (GameManager.levelfail || GameManager.levelclear || GameManager.isPause || GameManager.isShop) {
				anim.enabled = false;
			} else {
				anim.enabled = true;
			}
		}
		if (deathbol || GameManager.levelfail || GameManager.levelclear || GameManager.isPause || GameManager.isShop) {
			if (navAgent) {
				navAgent.Stop (); 
			}
			return;
		}
		player = GameObject.FindGameObjectWithTag ("Player");
		TargetDirection = player.transform.position - transform.position;
		// With the default attackDist of 20, a player 22 units away is chased, one 10 away is
		// attacked and one 30 away leaves the enemy idle; a distance of exactly attackDist falls
		// to idle, and an attackDist of 25 or more leaves no chase band.
		if ((Vector3.Distance (player.transform.position, transform.position) > attackDist) && Vector3.Distance (player.transform.position, transform.position) < 25) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (player.transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			// The destination is reset each frame so the agent tracks a moving player, and Resume
			// undoes the Stop issued while attacking or halted.
			navAgent.destination = player.transform.position;
			navAgent.Resume ();
			if (this.gameObject.tag.Equals ("warrior")) {
				anim.SetInteger ("playerState", 4);
			} else {
				Anim_new.Play (crawlAnim.name, PlayMode.StopAll);
			}
		} else if (Vector3.Distance(player.transform.position, transform.position) < attackDist) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (player.transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			navAgent.Stop ();
			Attack ();
		}
		else {
			stayidle ();
		}
	}

	void OnCollisionStay(Collision col)
	{
        if (col.gameObject.tag.Equals("Terrain"))
        {
            isgrounded = true;
        }
	}

    void OnCollisionExit(Collision col)
    {
        isgrounded = false;
    }

	void Attack()
	{
		// Hitbool limits the sword sound to once per second while the attack animation is
		// re-requested every frame.
		if (Hitbool) {
			audiosource.PlayOneShot (swordhitSound, 2.0f);
			Hitbool = false;
			Invoke ("ToStopSound", 1.0f);
		}
		if (this.gameObject.tag.Equals ("warrior")) {
			anim.SetInteger ("playerState", 2);
		} else {
			Anim_new.Play (attackAnim.name, PlayMode.StopAll);
		}
	}


    /// <summary>
    /// Uses the same one-shot gating as Attack for the player-hit sound, reopened after 1.2 s.
    /// </summary>
    void PlayergetHitSoundftn()
    {
        if (playergethitbool)
        {
            audiosource.PlayOneShot(playergethit, 2.0f);
            playergethitbool = false;
            Invoke("ToStopplayergethitSound", 1.2f);
        }
    }
	void ToStopSound()
	{
		Hitbool = true;
	}

    void ToStopplayergethitSound()
    {
        playergethitbool = true;
    }
	void stayidle()
	{
		if (this.gameObject.tag.Equals ("warrior")) {
			anim.SetInteger ("playerState", 0);
		} else {
			Anim_new.Play (idleAnim.name, PlayMode.StopAll);
		}
	}

    
	public void death()
	{
		if (anim) {
			anim.SetInteger ("playerState", 3);
		}
		// deathbol makes Update return early from the next frame on, keeping the agent stopped
		// while the death state plays for the 1 s before destruction.
		deathbol = true;
		// Untagging after 0.15 s removes the enemy from tag searches such as missileScript's, and
		// the CancelInvoke in untagged drops any duplicate pending call, so cash is added once
		// even if death runs again within that time.
		Invoke ("untagged", 0.15f);
		Destroy (gameObject, 1f);
	}

	void untagged()
	{
		gameObject.tag = "Untagged";
		GameManager.cash += 50;
		CancelInvoke ("untagged");
	}
}
