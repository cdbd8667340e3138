using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    Transform player;               // Reference to the player's position.
    PlayerHealth playerHealth;      // Reference to the player's health.
    EnemyHealth enemyHealth;        // Reference to this enemy's health.
    NavMeshAgent nav;               // Reference to the nav mesh agent.
    Rigidbody rb;
    bool lookatbool;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // Set up the references.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<PlayerHealth>();
        enemyHealth = GetComponent<EnemyHealth>();
        nav = GetComponent<NavMeshAgent>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "lookat")
        {

            lookatbool = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "lookat")
        {

            lookatbool = false;
        }
    }

    void Update()
    {
        if ((lookatbool) && (player != null) && (enemyHealth.currentHealth > 0))
        {
            var targetposition = player.transform.position;
            targetposition.y = this.transform.position.y;
            transform.LookAt(targetposition);

        }


        if (enemyHealth.currentHealth > 0)
        {
            // ... set the destination of the nav mesh agent to the player.
            if (player != null)
            {
                nav.SetDestination(player.position);
            }


        }
    }
}
