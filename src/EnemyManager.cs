using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    GameObject player;                          // Reference to the player's game object.
    PlayerHealth playerHealth;                  // Reference to the player's health.
    public GameObject enemy;                        // The enemy prefab to be spawned.
    int SpawnsLeft;
    public float spawnTime = 3f;                // How long between each spawn.
    public float spawnRadius = 10;
    public int SpawnCount = 5;


    void Start()
    {
        // Find reference to the player.
        player = GameObject.FindGameObjectWithTag("Player");

        // Find reference to the player's health.
        playerHealth = player.GetComponent<PlayerHealth>();

        SpawnsLeft = SpawnCount;
    }

    private void OnDisable()
    {
        CancelInvoke("Spawn");
    }

    private void OnEnable()
    {
        BeginSpawn();
    }

    public void BeginSpawn()
    {
        InvokeRepeating("Spawn", 0, spawnTime);
    }

    public void StopSpawning()
    {
        CancelInvoke("Spawn");
    }

    void Spawn()
    {


        // If the player has no health left...
        if (playerHealth.currentHealth <= 0f)
        {
            // ... exit the function.
            return;
        }

        if (Vector3.Distance(playerHealth.transform.position, this.transform.position) > spawnRadius)
        {
            return;
        }

        if (SpawnsLeft > 0)
        {
            // Create an instance of the enemy prefab at this spawner's position and rotation.
            Instantiate(enemy, transform.position, transform.rotation);
            SpawnsLeft--;
        }
        else
        {
            this.StopSpawning();
        }
    }
}
