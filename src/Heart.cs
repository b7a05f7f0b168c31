using UnityEngine;

public class Heart : MonoBehaviour
{
    public PowerupEffect powerupEffect;
    private HealthBar healthBar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
        
    private void OnTriggerEnter2D(Collider2D collision){
        // Returning the heart to its pool once it reaches the wall frees it for the next spawn.
        if(collision.gameObject.CompareTag("Wall")){
            gameObject.SetActive(false);
        }

        // The effect is applied before deactivation; with a HealthBuff this raises the player's
        // health by its amount.
        if(collision.gameObject.CompareTag("Player")){
            powerupEffect.Apply(collision.gameObject); // Apply the selected power-up effect
            gameObject.SetActive(false);
        }
    }
}
