    /*
     * When the player touches it, the pickup hides its art, disables its collider and applies its
     * effect. After powerupDuration seconds it removes the effect, restores the art and collider,
     * and deactivates itself so the pool can reuse it. Touching a Wall deactivates it at once.
     */
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class Powerup : MonoBehaviour
    {
        public float powerupDuration;
        public PowerupEffect powerupEffect;
        private Collider2D collider; 

        [SerializeField] private GameObject artToDisable;
        
        // Start is called before the first frame update
        void Start()
        {
            collider = GetComponent<Collider2D>();
        }

        // Update is called once per frame
        void Update()
        {
        
        }
        
        void OnTriggerEnter2D(Collider2D collision){

            if(collision.gameObject.CompareTag("Wall")){
                
                    gameObject.SetActive(false);

                }
            if(collision.gameObject.CompareTag("Player")){
                
                if(collision.gameObject.CompareTag("Player")){
                    // The coroutine runs on this object, so deactivating the object during the
                    // wait stops the coroutine before Remove runs.
                    StartCoroutine(PowerupApply(collision.gameObject));

                }

            
            }
        }

        public IEnumerator PowerupApply(GameObject target) {
            
            // Disabling the collider first stops a second trigger from starting another coroutine
            // during the wait.
            collider.enabled = false; // Disable the collider
            artToDisable.SetActive(false);
            
            powerupEffect.Apply(target);

            yield return new WaitForSeconds(powerupDuration);
            
            powerupEffect.Remove(target);
            // The collider and art are restored before deactivation, so the pooled object is whole
            // when it is next spawned.
            collider.enabled = true;
            artToDisable.SetActive(true);

            gameObject.SetActive(false);
        }

        
    }
