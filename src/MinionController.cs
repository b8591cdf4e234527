/*
 * Makes a minion wander the NavMesh and hand its data to the player on contact. Each time the
 * agent arrives it picks a new destination: inside its Spawner's box when it has one, otherwise
 * within 10 units of itself.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class MinionController : MonoBehaviour
{
    [SerializeField] private NavMeshAgent navMeshAgent;
    [SerializeField] private Minion minion;
    [SerializeField] private CombatController combatController;
    [SerializeField] private UIMinionNameplate uiMinionNameplate;

    public Spawner spawnerOwner;
    // Start is called before the first frame update
    void Start()
    {
        this.navMeshAgent.destination = RandomNavmeshLocation(10f);
        // InverseLerp gives the health fraction clamped to 0..1, so 30 of 60 gives 0.5.
        uiMinionNameplate.Initialise(minion.Data.minionName, minion.Data.level, Mathf.InverseLerp(0f, minion.Data.maxHealth, minion.Data.health));
    }

    // Update is called once per frame
    void Update()
    {
        // Arrival means no path is still being computed, the remaining distance is within stopping
        // distance, and the agent has no path or has stopped.
        if (!navMeshAgent.pathPending)
        {
            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance)
            {
                if (!navMeshAgent.hasPath || navMeshAgent.velocity.sqrMagnitude == 0f)
                {
                    if (this.spawnerOwner == null)
                    {
                        this.navMeshAgent.destination = RandomNavmeshLocation(10f);
                    }
                    else
                    {
                        this.navMeshAgent.destination = this.spawnerOwner.GetRandomPosition();
                    }
                }
            }
        }
    }

    public Vector3 RandomNavmeshLocation(float radius)
    {
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * radius;
        randomDirection += transform.position;
        NavMeshHit hit;
        Vector3 finalPosition = Vector3.zero;
        // Area mask 1 takes only NavMesh area 0; if no point lies within radius, the result is the
        // world origin.
        if (NavMesh.SamplePosition(randomDirection, out hit, radius, 1))
        {
            finalPosition = hit.position;
        }

        return finalPosition;
    }

    private void OnTriggerEnter(Collider other)
    {
        var playerInputKeyboard = other.GetComponent<PlayerInputKeyboard>();
        if (playerInputKeyboard != null)
        {
            playerInputKeyboard.Encounter(minion.Data);
        }
        // Any collider entering the trigger, player or not, despawns a minion that a spawner owns.
        if (this.spawnerOwner != null)
        {
            this.spawnerOwner.Despawn(this);
        }
    }
}
