/*
 * Drives an enemy's gunfire. A caller such as GuardAI calls Fire every frame, and Fire applies a
 * per-shot cooldown and a clip count. When both allow it, Fire fires one raycast shot through
 * FireOneShot, and once the clip is empty it starts the Reload coroutine. The clip count, the last
 * shot time and the reloading flag are shared by Fire, FireOneShot and Reload. The
 * AnimationController's locked flag keeps Fire from starting another reload while one is playing.
 */
using UnityEngine;
using System.Collections;

public class EnemyAttack : MonoBehaviour
{
	public float attackRange = 50;
	public float damage = 60;
	
	public float shootingDelay = 0.83f;
	public float bulletsLeft = 30;
	public float bulletsperclip = 30;
	/// <summary>
	/// Holds the time of the last shot, of the first Fire call, or of the end of a reload; the
	/// cooldown is measured from it.
	/// </summary>
	float lastShootingTime;
	public ParticleEmitter bulletTracer;
	public LayerMask mask = 3;
    public Transform Player;
    /// <summary>
    /// Makes the first Fire call start the cooldown instead of shooting, so an enemy waits
    /// shootingDelay (0.83 s by default) before its first shot.
    /// </summary>
    bool isFirstFire = true;
	public Transform forward;
	public AudioClip fireSound;
	public AudioClip reloadSound;
	bool reloading;
	
	AnimationController anim;


	public GameObject muzzle;

	
	// Use this for initialization
	void Start () {
		// Keeps an Inspector-assigned Player and otherwise looks up the object tagged Player; if
		// no such object exists, reading .transform throws.
		Player = Player == null ? GameObject.FindGameObjectWithTag ("Player").transform : Player;
		anim = GetComponent<AnimationController>();
	}

	public void Fire(bool sniper = false){
        if (!sniper)
        {
            if (isFirstFire)
            {
                lastShootingTime = Time.time;
                isFirstFire = false;
            }
            // A shot needs both an elapsed cooldown and a round left. For example, with
            // shootingDelay 0.83 and the last shot at 10.0 s, a call at 10.5 s does nothing and a
            // call at 10.9 s fires.
            if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0)
            {

                lastShootingTime = Time.time;
                muzzle.SetActive(true);
                FireOneShot();
                // The muzzle flash object stays visible for 0.1 s before MuzzleOff hides it.
                Invoke("MuzzleOff", 0.100f);
            }
            else
            {
                // An empty clip starts Reload here; while the reload holds anim.locked, repeated
                // Fire calls skip this step.
                if (bulletsLeft <= 0 && !anim.locked)
                {
                    StartCoroutine("Reload");
                }
            }
        }
        else
        {
            if (isFirstFire)
            {
                lastShootingTime = Time.time;
                isFirstFire = false;
            }
            if (Time.time - lastShootingTime >= shootingDelay && bulletsLeft > 0)
            {
                lastShootingTime = Time.time;
                muzzle.SetActive(true);
                FireOneShot();
                Invoke("MuzzleOff", 0.100f);
            }
            else
            {
                if (bulletsLeft <= 0 && !anim.locked)
                {
                    StartCoroutine("Reload");
                }
            }
        }

    }
	
	/// <summary>
	/// Runs for 2.2 seconds, then refills to bulletsperclip rounds, and resets the
	/// cooldown so the first shot after reloading waits a full shootingDelay.
	/// </summary>
	IEnumerator Reload(){
		if(reloading){
			yield return false;
		}
		reloading = true;
		anim.UpdateAnimation(AnimationType.reload);
		anim.locked = true;
		if(reloadSound){
			PlaySound.PlayClipAtPoint(reloadSound, transform.position, 1);
		}
		yield return new WaitForSeconds(2.2f);
		bulletsLeft = bulletsperclip;
		lastShootingTime = Time.time;
		anim.locked = false;
		reloading = false;
	}
	
	/// <summary>
	/// Spends a round whether or not the ray hits anything.
	/// </summary>
	public void FireOneShot(){
		anim.UpdateAnimation(AnimationType.fire);
		if(fireSound){
			PlaySound.PlayClipAtPoint(fireSound, transform.position, 1);
		}
		bulletsLeft--;
		
		RaycastHit hit;
		// The ray starts at the forward transform and only reaches colliders on the mask layers
		// within attackRange; only a hit on a Player-tagged collider emits a tracer.
		if(Physics.Raycast(forward.position, forward.forward, out hit, attackRange, mask)){
			Debug.DrawLine(forward.position, hit.point, Color.red);

			if(hit.collider.tag == "Player"){
				EmitFireParticle();
			}
		}
	}
	
	void EmitFireParticle(){
		bulletTracer.Emit();
	}

	void MuzzleOff(){
		muzzle.SetActive(false);
	}

	/// <summary>
	/// Draws a green debug line to whatever the transform's forward ray hits and a red ray along
	/// that direction reflected off the hit surface.
	/// </summary>
	void RayCastDetection(){

		RaycastHit hit;
		Physics.Raycast(transform.position, transform.forward, out hit);
		Vector3 distanceFromEnemy = hit.point - transform.position;
		Vector3 collisionPointReflection = Vector3.Reflect(distanceFromEnemy, hit.normal);

		Debug.DrawLine(transform.position, hit.point, Color.green);
		Debug.DrawRay(hit.point, collisionPointReflection, Color.red);
	}
}
