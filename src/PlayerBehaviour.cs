    /*
     * Holds the player's health and score. An obstacle collision costs one health, and a
     * collectible trigger adds one point. The score is passed to GameManager every frame, which
     * keeps its label and the high score current. HealthBar shows each health change.
     */
    using UnityEngine;

    public class PlayerBehaviour : MonoBehaviour
    {

        public int maxHealth = 3;
        public GameManager gameManager;
        public int scoreCount;

        //singleton
        public static PlayerBehaviour instance;

        public int currentHealth;

        public HealthBar healthBar;

        // Start is called before the first frame update
        void Start()
        {
            currentHealth = maxHealth;
            healthBar.SetMaxHealth(maxHealth);
        }

        void Awake(){

            // Only the first instance becomes the singleton. Later ones keep running but are not
            // reachable through it.
            if(instance == null){
                instance = this;

            }
        }

        // Update is called once per frame
        void Update()
        {
            gameManager.Score(scoreCount);
        }

        void TakeDamage(int damage){
            currentHealth -= damage;
            healthBar.SetHealth(currentHealth);
        }

        public void GainHealth(int amount){
            currentHealth += amount;
            healthBar.SetHealth(currentHealth);
        }

        void OnCollisionEnter2D(Collision2D collision){
            if(collision.gameObject.CompareTag("Obstacle")){
                TakeDamage(1);
                // Game over fires only when health lands exactly on 0, for example after three
                // hits from a maxHealth of 3.
                if(currentHealth == 0){
                    gameManager.GameOver();
                }
            }
        }

        void OnTriggerEnter2D(Collider2D collision){
            if(collision.gameObject.CompareTag("Collectible")){
                this.scoreCount += 1;
            }
        }
    }
