/*
 * Makes a NavMeshAgent follow a Transform: moveTo sets the destination and re-targets it every 0.2
 * seconds so a moving target is tracked. The repeat stops once a caller polling
 * checkIfDestinationReached finds the agent within stopping distance.
 */
using UnityEngine;

public class SimpleNPC : MonoBehaviour {
	private NavMeshAgent navmeshAgent;
	protected Transform destinationTransform;
	private Transform targetReached;

	// Use this for initialization
	void Start () {
		navmeshAgent = GetComponent<NavMeshAgent>();
	}
	
	public void moveTo(Transform destination){
		Debug.Log("got order to move to "+destination.name);
		destinationTransform = destination;
		navmeshAgent.SetDestination(destination.position);
		InvokeRepeating("updateDestination", 0.2f, 0.2f);

	}

	void updateDestination(){
		navmeshAgent.SetDestination(destinationTransform.position);
	}

	public bool checkIfDestinationReached(){
		print("remaining distance: "+navmeshAgent.remainingDistance);
		print("destinationtransform: "+destinationTransform);

		if (navmeshAgent.remainingDistance <= navmeshAgent.stoppingDistance) {
			print ("reached Destination: cancelling invoke");
			CancelInvoke("updateDestination");
			return true;
		}
		return false;
	}
}
