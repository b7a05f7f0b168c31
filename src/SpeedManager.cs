    /*
     * Tracks a running speed multiplier and applies it to objects on the "Spawned" layer, which
     * are collected once in Start. The static Instance property finds the scene's SpeedManager on
     * first use and caches it.
     */
    using System.Collections.Generic;
    using UnityEngine;

    public class SpeedManager : MonoBehaviour
    {
        private static SpeedManager instance;

        private float currentSpeedMultiplier = 1.0f; // Current speed multiplier

        private GameObject[] objByLayer;
        PowerupEffect powerupEffect;

        void Start(){

            // The list is built once in Start, so objects placed on that layer later are not in
            // it.
            objByLayer = FindInActiveObjectByLayer(LayerMask.NameToLayer("Spawned"));
            
        }

        public static SpeedManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<SpeedManager>();
                    if (instance == null)
                    {
                        Debug.LogError("SpeedManager not found in the scene. Make sure it's added to a GameObject in your scene.");
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The multiplier compounds: two boosts of 2 take it from 1 to 2 to 4. Each active listed
        /// object's current speed is then multiplied by that running value.
        /// </summary>
        public void ApplySpeedBoost(float speedMultiplier)
        {
            // Apply the speed multiplier to each active GameObject
            currentSpeedMultiplier *= speedMultiplier;

          
            foreach (GameObject obj in objByLayer)
            {
                // Inactive objects are skipped.
                if (obj.activeSelf)
                {
                    ApplySpeedToGameObject(obj);
                }
            }
        }

        
        private void ApplySpeedToGameObject(GameObject obj)
        {
            obj.GetComponent<MoveLeft>().ApplySpeedBoost(currentSpeedMultiplier);
        }

        GameObject[] FindInActiveObjectByLayer(int layer)
        {
            // FindObjectsOfTypeAll also returns inactive objects. The HideFlags.None check drops
            // any that carry hide flags.
            Transform[] allObjects = Resources.FindObjectsOfTypeAll<Transform>();
            List<GameObject> found = new List<GameObject>();

            for (int i = 0; i < allObjects.Length; i++)
            {
                if (allObjects[i].hideFlags == HideFlags.None && allObjects[i].gameObject.layer == layer)
                {
                    found.Add(allObjects[i].gameObject);
                }
            }

            return found.ToArray();
        }
    }
