using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC walking a list of patrol points, waiting at each before picking the next in order or at
/// random.
/// </summary>
public class NPC : Character {
		public bool isOnPatrol = false;
		public float waitForFirstPatrolPointMin = 0;
		public float waitForFirstPatrolPointMax = 0;
		private bool isWaitingForNextPP = false;
		private NPCAgent npcAgent;

		public bool pickPatrolPointsRandomly = false; // settable in editor; pick patrolpoints at random instead of moving through the list

		public bool isPatroling{ // used to set and unset patrolpoints on runtime
			get{ return isOnPatrol;} 
			set{ isOnPatrol = value;}
		}

		/// <summary>
		/// -1 so the first sequential pick yields index 0.
		/// </summary>
		protected int currentPatrolPointInList = -1; // patrolpoint number in patrolpoints list; to navigate on
		public List<PatrolPoint> patrolPoints = new List<PatrolPoint>(); // set patrolpoints in editor

		
		public virtual void moveTo(Vector3 target){
			if (navMeshAgent.enabled == true) {
				navMeshAgent.SetDestination(target);
			}
		}

		void Start () {
			npcAgent = GetComponent<NPCAgent>();			
			
			if (waitForFirstPatrolPointMin == 0) {
				waitForFirstPatrolPointMin = Settings.timeToWaitForFirstPPDefaultMin;
			}
			
			if (waitForFirstPatrolPointMax == 0) {
				waitForFirstPatrolPointMax = Settings.timeTowaitForFirstPPDefaultMax;
			}
			doStartStuff();
		}

		/// <summary>
		/// Needs at least one patrol point when isOnPatrol is set.
		/// </summary>
		protected virtual void doStartStuff(){
			currentPatrolPointInList = -1;

			if(isOnPatrol){
				float waitTime = Random.Range(waitForFirstPatrolPointMin,waitForFirstPatrolPointMax);

				moveTo(patrolPoints[pickNextPatrolPoint()].pos);
			}
		}

	public void assignNewPatrolPoints(List<PatrolPoint> newPatrolPoints){
		patrolPoints.Clear();
		currentPatrolPointInList = -1;
		patrolPoints.AddRange(newPatrolPoints);
	}
		
		protected void Update(){ 


			if (navMeshAgent != null) {
				animator.SetFloat ("Speed", navMeshAgent.velocity.magnitude); // set speed to animation
				// Arrival check; pathPending avoids treating a path still being computed as
				// arrived.
				if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance && !navMeshAgent.pathPending) {
					if(isOnPatrol && isWaitingForNextPP==false){
						// Set before the coroutine starts so it is started only once per arrival.
						isWaitingForNextPP = true;
						StartCoroutine(gotoNextPatrolPoint());

					}
				}
			}		
		}
		
		protected IEnumerator gotoNextPatrolPoint()
	{
		// Before the first patrol point, as when patrol is switched on at runtime, the wait for the
		// first point applies.
		yield return new WaitForSeconds (currentPatrolPointInList < 0 ? Random.Range(waitForFirstPatrolPointMin,waitForFirstPatrolPointMax) : patrolPoints [currentPatrolPointInList].giveTimeToWaitHere ());

		moveTo (patrolPoints [pickNextPatrolPoint ()].pos);
		isWaitingForNextPP = false;
		}

		int pickNextPatrolPoint(){
			if(pickPatrolPointsRandomly){
				int randomNum = 0;
				// Rerolls until it differs from the current point, unless only one point exists.
				do {
						randomNum = Random.Range(0,patrolPoints.Count);
				} while (currentPatrolPointInList == randomNum && patrolPoints.Count > 1);
				
				currentPatrolPointInList = randomNum;

				return randomNum;
			} else {
			if(currentPatrolPointInList<patrolPoints.Count-1){
				currentPatrolPointInList = currentPatrolPointInList + 1;
			} else {
				currentPatrolPointInList = 0;
			}
			return currentPatrolPointInList;
			}
		}		
		
}
