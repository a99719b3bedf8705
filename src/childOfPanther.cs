/*
 * Makes an animal flee from the object tagged "Player". While idle it plays random idle clips, and
 * when the player comes within Range it runs with its NavMeshAgent to a random waypoint other than
 * the current one. On arrival it switches to its idle clip. The isMoving flag connects Update,
 * RunToFarRandomPosition and TestDestinationReach.
 */
using UnityEngine;

public class childOfPanther : MonoBehaviour {

	private NavMeshAgent agent;					//Agent it self
	public Transform[] randomPoint;				//All destination points
	private Vector3 currentPosition;				//Current position
	private bool isMoving;							//Agent is it moving.
	private int currentPositionNo;
	public string RunAnimString;
	public string IdleAnimString;
	public string[] IdleAnimationNames;
	private Animals AnimalController;
	// Use this for initialization
	void Start () 
	{
	 
		 AnimalController = GetComponent<Animals>();
		Player = GameObject.FindGameObjectWithTag ("Player").transform;
		agent = gameObject.GetComponent<NavMeshAgent> ();
		// Starting at index 1 means randomPoint needs at least two entries. RandomNumber also
		// rerolls until it gets an index different from the current one.
		currentPositionNo = 1;
		currentPosition = randomPoint [currentPositionNo].transform.position;

	}

	// PourPose : Run Animal on specific destination through NavMeshAgent
	void RunPreyToDestination(Vector3 nextDestin,float speed)
	{
		gameObject.animation.Play (RunAnimString);

		agent.speed = speed;
		agent.SetDestination (nextDestin);

	}

	// Pourpose : Check when animal reach at destination.
	void TestDestinationReach()
	{
		// remainingDistance can read 0 right after SetDestination, before a path exists. Requiring
		// a nonzero value keeps that from counting as arrival.
		if (agent.remainingDistance < 0.5	&& agent.remainingDistance !=0)
		{
			gameObject.animation.Play (IdleAnimString);
			isMoving = false;
		} 
	}

	// Update is called once per frame
	void Update () 
	{
		float distance = Vector3.Distance (transform.position, Player.position);
		if (isMoving) 
		{
			if (distance < Range) 
			{

			}
			TestDestinationReach ();

		} 
		if(!isMoving)
		{
			if (distance < Range) 
			{
				RunToFarRandomPosition ();
			} 
			else
			{
				TestIdleAnimRun ();
			}
		}
		else
		{
			// While running, the Animals view flag is cleared once the player is farther away than
			// Range.
			if( distance > Range)
			{
				AnimalController.isInViewRange = false;
			}
		}
	}

	void TestIdleAnimRun()
	{
		if (!gameObject.animation.isPlaying) {
			// Random.Range with int bounds excludes the upper bound, so every index in
			// IdleAnimationNames can be chosen.
			int random = Random.Range (0, IdleAnimationNames.Length);
			gameObject.animation.Play (IdleAnimationNames [random]);
		}
	}

	void RunToFarRandomPosition()
	{
		currentPositionNo = RandomNumber ();
		currentPosition = randomPoint [currentPositionNo].transform.position;
		RunPreyToDestination (currentPosition, RunSpeed);
		isMoving = true;
	}

	int RandomNumber()
	{
		int randomNumber = Random.Range (0, randomPoint.Length);
		if (randomNumber == currentPositionNo) 
		{
			randomNumber = RandomNumber ();
		}
		return randomNumber;
	}

	public float RunSpeed = 2.5f;
	public Transform Player;
	public float Range = 10f;
}
