    using UnityEngine;

    public class MoveLeft : MonoBehaviour
    {

        public float baseSpeed = 5.0f; // The default/base movement speed

        float currentSpeed; // The current movement speed

        // Start is called before the first frame update
        void Start()
        {
            // Set the initial current speed to the base speed
            currentSpeed = baseSpeed;
        }

        // Update is called once per frame
        void Update()
        {
            // Frame-rate independent: at speed 5 the object moves 5 units per second.
            transform.Translate(Vector3.left * currentSpeed * Time.deltaTime);
        }

        /// <summary>
        /// Multiplies rather than adds, so two boosts of 2 give four times the speed, for example 5
        /// to 20.
        /// </summary>
        public void ApplySpeedBoost(float speedBoost)
        {
            currentSpeed *= speedBoost;
        }

        /// <summary>
        /// Restores the base speed, undoing every stacked boost at once, not just the latest one.
        /// </summary>
        public void RestoreBaseSpeed(){

            currentSpeed = baseSpeed;
        }
    }
