/*
 * Drives an enemy tank toward the object tagged Player and then into a fixed attack stance. Each
 * frame Update measures distance: outside listenDistance nothing happens, and between
 * attackDistance and listenDistance the tank steers in with the CharacterController. On first
 * reaching attackDistance it stops for good, aims, fires through EnemyAttack, disables navigation
 * and starts HealthDecreaser, which takes one hp from the player's DamageManager after three
 * seconds. HeroHealthFlag gates each start, and the coroutine re-arms it when done, so the attack
 * branch keeps draining hp. While isActive is set, chasing stops and only the forward raycast
 * runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TankAi : MonoBehaviour
{
	/// <summary>
	/// Cleared on first reaching attack range and never set back here, so later the tank attacks
	/// instead of chasing whenever the player is inside listenDistance.
	/// </summary>
	bool canChase = true;
	[SerializeField] bool isActive;
	bool isDead;
	public Transform Player;
	public float listenDistance;
	public float attackDistance = 10f;
	public float chaseSpeed = 2f;
	CharacterController controller;
	AnimationController anim;
	NavMeshAgent navMeshAgent;
	public GameObject Turrent;
	public GameObject smallflames;
	public GameObject small,S;
	// Use this for initialization
	void Start()
	{
		Player = Player == null ? GameObject.FindGameObjectWithTag("Player").transform : Player;
		controller = GetComponent<CharacterController>();
		anim = GetComponent<AnimationController>();
	 	navMeshAgent = GetComponent<NavMeshAgent>();
	}

	/// <summary>
	/// Update starts HealthDecreaser only while this is true and clears it at once; the coroutine,
	/// GotActive and the first navigation shutdown set it again.
	/// </summary>
	bool HeroHealthFlag;
	IEnumerator HealthDecreaser()
	{ 
		yield return new WaitForSeconds(3);
		// Checked after the wait so a tank that died during those three seconds deals no damage.
		if (isDead) yield break;
		Player.GetComponent<DamageManager>().hp =
			Player.GetComponent<DamageManager>().hp - 1;
		GameObject.Find("Scope 1").GetComponent<Image>().enabled=true;
		HeroHealthFlag = true;
	}   
	// Update is called once per frame
	void Update()
	{
		if (!isActive && !isDead)
		{
			var dist = GetDistance();
			if (dist < listenDistance)
			{
				// With attackDistance 10, a player at 25 units inside listenDistance is chased; at
				// 9 units, or at any range once canChase is false, the tank attacks.
				if (dist > attackDistance && canChase == true)
				{
					chase();
		                 	 
				}
				else 
				{
					canChase = false;
					transform.LookAt(Player.position);
					Turrent.GetComponent<RotateTurret>().enabled = true;
		            GetComponent<EnemyAttack>().Fire(false);
					smallflames.SetActive (true);
			        small.SetActive(true);
			        S.SetActive(true);

					// Navigation is shut off only once, on the first attack frame, and that frame
					// arms HeroHealthFlag so the first damage coroutine starts below.
					if (GetComponent<NavMeshAgent>().enabled)
					{
						//Disabled Navigation Components....

						GetComponent<NavMeshAgent>().enabled = false;
						GetComponent<Navigationer>().enabled = false;
						HeroHealthFlag = true;
					}
					if (HeroHealthFlag)
					{
						StartCoroutine(HealthDecreaser());
						HeroHealthFlag = false;
					}
				}
			}
		}
		else
		if (CanSeePlayer() && !isDead)
		{
			GotActive();
			HeroHealthFlag = true;
		}
	}

	public void GotActive()
	{
		if (!isDead)
		{
			isActive = true;
			HeroHealthFlag = true;
		}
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
		// Lerp with t = Time.deltaTime turns only part way each frame, so the heading converges
		// instead of snapping.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Player.position - transform.position), Time.deltaTime);
		// SimpleMove takes a speed in units per second and applies gravity itself.
		controller.SimpleMove(transform.forward * chaseSpeed);
	}
	void chase_Nav()
	{
		if (Vector3.Distance(Player.position, transform.position) > navMeshAgent.remainingDistance)
		{
			return;
		}
		if (navMeshAgent.remainingDistance > attackDistance && navMeshAgent.remainingDistance < listenDistance)
		{
			navMeshAgent.destination = Player.position;
			anim.UpdateAnimation(AnimationType.walk);
		}
		else
		{
			navMeshAgent.destination = Player.position;
			navMeshAgent.Stop();
			// Every call that lands here triples listenDistance again.
			listenDistance *= 3;
			RotateTowards(Player.position);
		}

		if (navMeshAgent.remainingDistance == Mathf.Infinity || navMeshAgent.remainingDistance <= 0.03f ||
		    navMeshAgent.pathStatus != NavMeshPathStatus.PathComplete)
		{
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
		var hit = new RaycastHit();
		// Only the first collider within 10 units straight ahead counts, so anything in between
		// blocks sight.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 10))
		{
			if (hit.collider.tag == "Player")
				return true;
		}
		return false;
	}

	bool MoveTowards(Vector3 position)
	{
		var direction = position - transform.position;
		direction.y = 0f;
		if (direction.magnitude < .5f)
		{
			return true;
		}
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 3f * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

		var forward = transform.TransformDirection(Vector3.forward);
		// Facing the target gives full chaseSpeed, 60 degrees off gives half, 90 or more gives
		// zero, so the tank turns before driving.
		var factor = Vector3.Dot(forward, direction.normalized);
		factor = Mathf.Clamp01(factor);
		direction = forward * chaseSpeed * factor;

		controller.SimpleMove(direction);
		return false;
	}

	void RotateTowards(Vector3 position)
	{
		var direction = position - transform.position;

		if (direction.magnitude < .01f)
		{
			return;
		}

		// The Slerp factor is 20 times deltaTime, about 0.33 per frame at 60 fps; the next line
		// keeps only yaw.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 2f * Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	void OnAnimatorMove()
	{
		// Above 3 plays run, above 0.2 walk; at or below 0.2 the current animation is left
		// unchanged.
		if (navMeshAgent.desiredVelocity.magnitude > 3f)
		{
			anim.UpdateAnimation(AnimationType.run);
		}
		else if (navMeshAgent.desiredVelocity.magnitude > 0.2f)
		{
			anim.UpdateAnimation(AnimationType.walk);
		}

	}
}
