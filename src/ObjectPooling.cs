/*
 * Creates a fixed number of inactive instances for obstacles, collectibles, hearts and power-ups,
 * and hands out the first inactive one on request. Spawners activate what they receive, and an
 * object returns to its pool simply by being deactivated. Nothing is created after Start or
 * destroyed. The static instance lets LevelGenerator reach the pools without a reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooling : MonoBehaviour
{
    [SerializeField] private GameObject[] powerupsPrefab = new GameObject[2];
    [SerializeField] private GameObject obstaclePrefab, collectiblePrefab, heartPrefab;


    private List<GameObject> pooledObjectsObstacle = new List<GameObject>();
    private List<GameObject> pooledObjectsCollectible = new List<GameObject>();
    private List<GameObject> pooledObjectsHeart = new List<GameObject>();
    private List<GameObject> pooledObjectsPowerups = new List<GameObject>();
    /// <summary>
    /// Size of each pool. With 10, at most ten objects of one kind can be active at once.
    /// </summary>
    [SerializeField] private int amountToPool = 10;

    public static ObjectPooling instance;

    private void Awake() {
        // Set in Awake, so it is assigned before any script's Start runs.
        instance = this;

    }

    void Start()
    {
        InitializePool(pooledObjectsObstacle, obstaclePrefab);
        InitializePool(pooledObjectsCollectible, collectiblePrefab);
        InitializePool(pooledObjectsHeart, heartPrefab);

        // Each power-up slot draws its prefab separately, so the pool's mix is random. The int
        // form of Random.Range excludes the upper bound; a Length of 2 yields index 0 or 1.
        for (int i = 0; i < amountToPool; ++i)
        {
            InitializePoolRandom(pooledObjectsPowerups, powerupsPrefab[Random.Range(0,powerupsPrefab.Length)]);

        }
    }

    void InitializePool(List<GameObject> pool, GameObject prefab)
    {
        for (int i = 0; i < amountToPool; ++i)
        {
            GameObject newObject = Instantiate(prefab);
            pool.Add(newObject);
            newObject.SetActive(false);
        }
    }

     void InitializePoolRandom(List<GameObject> pool, GameObject prefab)
    {
        var newObject = Instantiate(prefab);
        newObject.SetActive(false);
        pool.Add(newObject);

    }
    public GameObject GetPooledObject(List<GameObject> pool)
    {
        // The scan runs in list order, so lower slots are reused first.
        foreach (var obj in pool)
        {
            if (!obj.activeInHierarchy)
            {
                return obj;
            }
        }
        return null; // Return null if no inactive object is found in the pool
    }

    public GameObject GetPooledObjectObstacle()
    {
        return GetPooledObject(pooledObjectsObstacle);
    }

    public GameObject GetPooledObjectCollectible()
    {
        return GetPooledObject(pooledObjectsCollectible);
    }

    public GameObject GetPooledObjectHeart()
    {
        return GetPooledObject(pooledObjectsHeart);
    }

    public GameObject GetPooledObjectPowerups()
    {
        return GetPooledObject(pooledObjectsPowerups);
    }
}
