using UnityEngine;

public class Navigationer : MonoBehaviour 
{
	public Transform[] points;
	private int Destpoint = 0;
	private NavMeshAgent agent;
	private Animator anim;
	// Use this for initialization
	void Start () 
	{
		agent = GetComponent<NavMeshAgent>();
		// Without autoBraking the agent keeps its speed near each point, so patrol stays smooth.
		agent.autoBraking = false;
		anim = gameObject.GetComponent<Animator>();
		anim.SetBool("walk", true);
		anim.SetBool("idle", false);
		GotoNextPoint();
	}
	
	void GotoNextPoint() 
	{
		if (points.Length == 0)
			return;

		agent.destination = points[Destpoint].position;
		
		// Wraps the index; with three points it runs 0, 1, 2, 0.
		Destpoint = (Destpoint + 1) % points.Length;
	}
	
	
	void Update () 
	{
		// Half a unit short counts as arrival, so the next point is set before the agent stops; a
		// path still being worked out reads 0 and is no arrival.
		if (!agent.pathPending && agent.remainingDistance < 0.5)
			GotoNextPoint();
	}
}
