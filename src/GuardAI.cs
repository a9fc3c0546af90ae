/*
 * Runs a guard enemy's behaviour. While inactive, it raycasts forward each frame and wakes on
 * seeing the player. While active and within listenDistance, it closes in with the
 * CharacterController until within attackDistance, then stops chasing, faces the player and calls
 * EnemyAttack.Fire every frame. HeroHealthFlag lets one HealthDecreaser run at a time, and each
 * run sets the flag again, so an engaged guard costs the player a hit point about every three
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class GuardAI : MonoBehaviour {
	// Use this for initialization

	[SerializeField]
	bool isActive;
	bool isDead;
	public Transform Player;

	public float listenDistance;

	bool HeroHealthFlag ;
	/// <summary>
	/// Cleared the first time the guard is close enough to attack, after which it never chases
	/// again, even if the player moves away.
	/// </summary>
	bool canChase = true;

	public float chaseSpeed = 2;
	public float attackDistance = 10;
    CharacterController controller;
    AnimationController anim;
    NavMeshAgent navMeshAgent;
    void Start()
    {
        Player = Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
        controller = GetComponent<CharacterController>();
        anim = GetComponent<AnimationController>();
        navMeshAgent = GetComponent<NavMeshAgent>();

    }

    /// <summary>
    /// Waits 3 s, then, if the guard is still active, takes 1 from the player's DamageManager hp
    /// and enables the image on "Scope 1". It re-arms HeroHealthFlag so Update starts the next run;
    /// a guard that has gone inactive ends here without re-arming.
    /// </summary>
    IEnumerator HealthDecreaser(){

		yield return new WaitForSeconds(3);
		if (!isActive) yield break;
		Player.GetComponent<DamageManager>().hp = Player.GetComponent<DamageManager>().hp - 1;
		GameObject.Find("Scope 1").GetComponent<UnityEngine.UI.Image>().enabled = true;
		HeroHealthFlag = true;
		yield break;
	}
	

	#region updateMethods

	void Update()
	{

		if (isActive && !isDead)
		{
			float currentDistance = GetDistance();
			// Outside listenDistance an active guard neither chases nor fires.
			if (currentDistance < listenDistance)  
			{
				if (currentDistance > attackDistance && canChase)  
				{
					chase ();
				}
				else
				{
					canChase = false;
					transform.LookAt(Player.position);
					GetComponent<EnemyAttack>().Fire();         
					 
					// The navigation agent and Navigationer are switched off on the first attack
					// frame, so they stop steering the guard.
					if (GetComponent<NavMeshAgent>().enabled == true)
					{
						GetComponent<NavMeshAgent>().enabled = false;
						GetComponent<Navigationer>().enabled = false;
					}
					if (HeroHealthFlag)
					{
						StartCoroutine(HealthDecreaser());
						HeroHealthFlag = false;
					}
				}

			}

		}
		else if (CanSeePlayer() && !isDead)
		{
			// An inactive guard wakes only when its forward ray hits the player within 10 units.
			GotActive();
			HeroHealthFlag = true;
		}


	}
	#endregion
	#region miscMethods
	public void GotActive()
	{
		if (isDead)
			return;
		isActive = true;
		HeroHealthFlag = true;
	}

	public void GotDeactive()
	{
		isActive = false;
	}

	void Die()
	{
		GotDeactive();
		isDead = true;

	}

	void chase()
	{
		// Lerping by Time.deltaTime turns only part of the way each frame; SimpleMove takes a
		// speed in units per second and applies gravity.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime);
		controller.SimpleMove(transform.forward* chaseSpeed);
	}

	void chase_Nav(){
		if(Vector3.Distance(Player.position, transform.position) > navMeshAgent.remainingDistance) return;
		if(navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance){
			navMeshAgent.destination = Player.position; 
			anim.UpdateAnimation(AnimationType.walk);
		} else {
			navMeshAgent.destination = Player.position;
			navMeshAgent.Stop();
			// Each pass through this branch triples listenDistance; for example, 20 becomes 60 and
			// then 180.
			listenDistance = listenDistance * 3;
			RotateTowards(Player.position);
		}
		// Clears the path when it is unreachable, finished or incomplete.
		if(navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance <= 0.03f || navMeshAgent.pathStatus != NavMeshPathStatus.PathComplete){
			navMeshAgent.destination = Player.position; 
			navMeshAgent.ResetPath();
		}
	}

	void GoOutOfSight()
	{

	}

	float GetDistance()
	{
		return Vector3.Distance(Player.position, transform.position);

	}

	public bool CanSeePlayer()
	{
		int distance = 10;
		RaycastHit hit;
		// Only the first collider hit counts, so anything standing between the guard and the
		// player blocks sight.
		if (Physics.Raycast(transform.position, transform.forward, out hit, distance) && hit.collider.tag == "Player")
			return true;
		return false;

	}
	#endregion
	bool MoveTowards(Vector3 position)
	{
		Vector3 direction = position - transform.position;
		direction.y = 0;
		if (direction.magnitude < 0.5f)
		{
			return true;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3 * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		// The speed scales with facing: dot is the cosine of the angle to the target, clamped to
		// 0..1. At 60 degrees off, the guard moves at half chaseSpeed, and at 90 degrees or more
		// it only turns.
		float dot = Vector3.Dot(forward, direction.normalized);
		dot = Mathf.Clamp01(dot);
		direction = forward * chaseSpeed * dot;

		controller.SimpleMove(direction);
		return false;
	}

	void RotateTowards(Vector3 position)
	{
		Vector3 direction = position - transform.position;
		if (direction.magnitude < 0.01f)
		{
			return;
		}
		// Slerps by 20 × deltaTime; at 60 fps each frame covers about a third of the remaining
		// turn.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 2 * Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	void OnAnimatorMove() {
		
		
		
		
		// Runs above 3 units per second of desired velocity and walks above 0.2; below that, the
		// current animation is left as it is.
		if(navMeshAgent.desiredVelocity.magnitude > 3) {
			anim.UpdateAnimation(AnimationType.run);
		} else if (navMeshAgent.desiredVelocity.magnitude > 0.2f){
			anim.UpdateAnimation(AnimationType.walk);
		}
	}
 
}
