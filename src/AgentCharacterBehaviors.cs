using UnityEngine;

/// <summary>
/// Orders for soldier agents, given every frame by the tank-crew missions: run to a place, and
/// board the tank once there.
/// </summary>
public static class AgentCharacterBehaviors {

	// How near the tank's place a soldier must be to board.
	const float boardingDistance = 1.5f;

	static bool isAble(AgentNavMeshScript agent){
		if(agent == null || !agent.gameObject.activeInHierarchy){
			return false;
		}
		LifeScript life = agent.GetComponent<LifeScript>();
		return !life.isDead && !life.isSleeping;
	}

	public static void agentSetRunTo(AgentNavMeshScript agent, Transform location){
		if(!isAble(agent)){
			return;
		}
		agent.setCurrentPatrolPoint(location);
		agent.GetComponent<NavMeshAgent>().speed = agent.GetComponent<RpgCharachterScript>().runSpeed;
	}

	/// <summary>
	/// A soldier who has reached the place enters the tank through its seat: he leaves the field
	/// and the tank counts one more operator.
	/// </summary>
	public static void checkAgentGoTank(AgentNavMeshScript agent, Transform location, TankAgentScript tank, GameObject seat){
		LifeScript tankLife = tank.GetComponent<LifeScript>();
		if(!isAble(agent) || (tankLife != null && tankLife.isDead)){
			return;
		}
		if(Vector3.Distance(agent.transform.position, location.position) <= boardingDistance){
			agent.gameObject.SetActive(false);
			if(seat != null){
				seat.SetActive(false);
			}
			tank.tankOperators++;
		}
	}
}
