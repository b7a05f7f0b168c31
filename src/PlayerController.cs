/*
 * Checks the space key each frame and applies an upward impulse of force. Further jumps are then
 * blocked until the player collides with an object tagged Ground.
 */
using UnityEngine;

    public class PlayerController : MonoBehaviour
    {
        public float force = 10.0f;
        private Rigidbody2D playerRb;

        public bool canJump = true;
        // Start is called before the first frame update
        void Start()
        {
            playerRb = GetComponent<Rigidbody2D>();
        }

        // Update is called once per frame
        void Update()
        {
            Jump();
        }

        public void Jump(){
            if(Input.GetKeyDown(KeyCode.Space) && canJump == true){
                playerRb.AddForce(Vector2.up * force, ForceMode2D.Impulse);
                // Clearing the flag stops repeated presses from stacking impulses in midair.
                canJump = false;
            }

        }

        void OnCollisionEnter2D(Collision2D collision){
            if(collision.gameObject.CompareTag("Ground")){
                canJump = true;
            }
        }
    }
