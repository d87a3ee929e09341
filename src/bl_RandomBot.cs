/*
 * Keeps a NavMeshAgent wandering. Whenever the agent has no path, a random point within Radius of
 * the object is moved onto the NavMesh and set as the agent's destination.
 */
using UnityEngine;

public class bl_RandomBot : MonoBehaviour
{    
    NavMeshAgent m_Agent;

    [SerializeField]
    private float Radius = 50;

    void FixedUpdate()
    {
        if (!Agent.hasPath)
        {
            RandomBot();
        }
    }

    void RandomBot()
    {
        Vector3 randomDirection = Random.insideUnitSphere * Radius;
        randomDirection += transform.position;
        NavMeshHit hit;
        // Searches within 75 units of the random point, limited to area mask 1.
        NavMesh.SamplePosition(randomDirection, out hit, 75, 1);
        Vector3 finalPos = hit.position;
        Agent.SetDestination(finalPos);
    }

    NavMeshAgent Agent
    {
        get
        {
            // The agent is fetched on first use and then cached.
            if (m_Agent == null) { m_Agent = this.GetComponent<NavMeshAgent>(); }
            return m_Agent;
        }
    }
}
