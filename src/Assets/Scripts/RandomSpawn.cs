using UnityEngine;

public class RandomSpawn : MonoBehaviour
{
    public GameObject PowerUpPrefab;

    //store next power up spawn time
    private float nextSpawn;
    public float spawnRate = 0.2f;
    public float spawnHeight = 2f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // if time has passed next spawn time, spawn at a random x-position
        if (Time.time > nextSpawn)
        {
            //x-position is random between -2.03 and 0.6
            Vector2 position = new Vector2(Random.Range(-2.03f, 0.6f), spawnHeight);

            Instantiate(PowerUpPrefab, position, Quaternion.identity);

            // nextSpawn starts at 0, so the first pickup appears on the first frame. At most one
            // spawns per frame, so 0.2 gives up to five per second.
            nextSpawn = Time.time + spawnRate;

        }
    }

}
