/*
 * Spawns a fixed total of prefabs in timed waves around a point and reports when the last one is
 * gone. StartSpawn runs at Start when spawnOnStart is set, or can be called from outside. It
 * schedules Spawn every spawnRate seconds and opens an attached DoorController. Once the final
 * object exists, Update watches it and calls endTriggerPlayer.EndAction a single time after it is
 * destroyed.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    [SerializeField]
    private bool spawnOnStart;
    
    [SerializeField]
    private GameObject[] objects;

    [SerializeField]
    private int totalAmount;

    [SerializeField]
    private int amountPerWave;

    [SerializeField]
    private float spawnRate;

    [SerializeField]
    private Transform spawnPosition;

    [SerializeField]
    private float randomRange;

    [SerializeField]
    private TriggerEvent endTriggerPlayer;
    
    /// <summary>
    /// Never reset, so calling StartSpawn again after the total is reached spawns nothing more.
    /// </summary>
    private int amountSpawned;
    
    private GameObject lastMob;

    private bool startedSpawn = false;

    private void Start()
    {
        if (spawnOnStart)
        {
            StartSpawn();
        }
    }

    private void Update()
    {
        if (startedSpawn && lastMob == null && endTriggerPlayer != null)
        {
            startedSpawn = false;
            endTriggerPlayer.EndAction();
        }
    }

    public void StartSpawn()
    {
        // Cancels any running schedule first, so repeated calls restart the timer instead of
        // stacking waves; the first wave comes after one spawnRate delay.
        CancelInvoke();
        InvokeRepeating("Spawn", spawnRate, spawnRate);
        if (GetComponent<DoorController>() != null)
        {
            GetComponent<DoorController>().Open();
        }
    }

    private Vector3 RandomPosition(float range)
    {
        // The offset lies in a square of side 2 * range around the spawn point, with z kept at 0.
        float x = Random.Range(-range, range);
        float y = Random.Range(-range, range);

        return new Vector3(x,y,0);
    }

    private void Spawn()
    {
        if (amountSpawned >= totalAmount)
        {
            CancelInvoke();
            return;
        }

        // Example: totalAmount 5 and amountPerWave 2 give waves of 2, 2 and 1, and the next call
        // cancels the repeating invoke.
        for (int i = 0; i < amountPerWave && amountSpawned < totalAmount; i++)
        {

            int randomObj = 0;
            if (objects.Length > 1)
                randomObj = Random.Range(0, (objects.Length));

            GameObject mob = Instantiate(objects[randomObj], (spawnPosition.position + RandomPosition(randomRange)), Quaternion.identity);
            amountSpawned++;
            
            // A wave stops at totalAmount, so the count reaches the total exactly and the object
            // spawned last is the one the end trigger waits for.
            if (amountSpawned == totalAmount)
            {
                lastMob = mob;
                startedSpawn = true;
            }
        }

    }

}
