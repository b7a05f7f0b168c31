    using UnityEngine;

    public class Coins : MonoBehaviour
    {
        public PowerupEffect powerupEffect;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter2D(Collider2D collision){

            // Deactivating returns the coin to its pool so a later spawn can reuse it; the player
            // scores it separately in PlayerBehaviour.
            if(collision.gameObject.CompareTag("Wall")){

                gameObject.SetActive(false);
                Debug.Log("Squashed by wall");

            }

            if(collision.gameObject.CompareTag("Player")){

                gameObject.SetActive(false);
            }
        }
    }
