using UnityEngine;

public class Obstacles : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    void OnTriggerEnter2D(Collider2D collision){

        // Reaching the wall is the only path back to the pool; player hits are handled in
        // PlayerBehaviour.
        if(collision.gameObject.CompareTag("Wall")){

            gameObject.SetActive(false); 

        }
    }
}
