/*
 * Runs four endless timed loops, one for each object kind. Each loop waits its interval, then
 * places an inactive pooled object at a fixed spawn point and activates it. The pools come from
 * the ObjectPooling singleton, and GameManager.GameOver stops every loop at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public Vector3 obstaclePos = new Vector3(10.29f, -3.45f, 0f);
    public Vector3 powerupPos = new Vector3(10f, -.6f, 0f);

    public Vector3 collectiblePos = new Vector3(10f, -.6f, 0f);
    public Vector3 heartPos = new Vector3(10f, -.6f, 0f);



    /// <summary>
    /// Seconds between spawns. Each loop waits before spawning, so the first object of a kind
    /// appears one full interval after Start.
    /// </summary>
    public float obstacleSpawnInterval = 5.0f;
    public float powerupSpawnInterval = 5.0f;
    public float collectibleSpawnInterval = 10.0f;
    public float heartSpawnInterval = 20f;

    [SerializeField] private GameObject[] powerupPrefabs = new GameObject[3];
    
    // Start is called before the first frame update
    void Start()
    {

        // Every loop waits before its first spawn, so ObjectPooling's Start has filled the pools
        // before the first request.
        StartCoroutine(SpawnObstacles());
        StartCoroutine(SpawnHearts());
        StartCoroutine(SpawnCollectibles());
        StartCoroutine(SpawnPowerups());

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private IEnumerator SpawnObstacles() {
    while (true) {
        yield return new WaitForSeconds(obstacleSpawnInterval);
        SpawnObject(ObjectPooling.instance.GetPooledObjectObstacle(), obstaclePos);
    }
}

    private IEnumerator SpawnPowerups(){

        while (true) {
        yield return new WaitForSeconds(powerupSpawnInterval);
        SpawnObject(ObjectPooling.instance.GetPooledObjectPowerups(), powerupPos);
    }
    
    }

    private IEnumerator SpawnHearts() {
        while (true) {
            yield return new WaitForSeconds(heartSpawnInterval);
            SpawnObject(ObjectPooling.instance.GetPooledObjectHeart(), heartPos);
        }
    }

    private IEnumerator SpawnCollectibles() {
        while (true) {
            yield return new WaitForSeconds(collectibleSpawnInterval);
            SpawnObject(ObjectPooling.instance.GetPooledObjectCollectible(), collectiblePos);
        }
    }

    /// <summary>
    /// A null object means every pooled instance of that kind is still active. That tick is skipped
    /// and the loop keeps waiting.
    /// </summary>
    private void SpawnObject(GameObject obj, Vector3 position) {
        if (obj != null) {
            obj.transform.position = position;
            obj.SetActive(true);

        }
        
    }

    
}
