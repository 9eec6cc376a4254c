/*
 * Each O key press destroys the previous object and spawns the next prefab from objToSpawn at this
 * position, cycling through the array.
 */
using UnityEngine;

public class TestSpawner : MonoBehaviour
{

    [SerializeField] private GameObject[] objToSpawn;

    private int currentIdx = 0;
    
    private GameObject lastSpawnedObj;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.O))
        {
            if (lastSpawnedObj != null)
            {
                Destroy(lastSpawnedObj);
            }
            
            lastSpawnedObj = Instantiate(objToSpawn[currentIdx], transform.position, Quaternion.identity);
            
            // Wraps to the start: with three prefabs, the order is 0, 1, 2, 0.
            currentIdx++;
            if (currentIdx >= objToSpawn.Length)
            {
                currentIdx = 0;
            }
        }
    }
}
