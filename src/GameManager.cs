/*
 * Shows the game-over panel and live score, and keeps the best score in PlayerPrefs under
 * "HighScore". GameOver stops spawning and sets the jump force to zero.
 */
using UnityEngine;
using UnityEngine.UI;


    public class GameManager : MonoBehaviour
    {
        public GameObject gameOverPanel;

        public GameObject scorePanel;
        public GameObject levelGenerator;

        public PlayerController playerStop;

        public Text realTimeScore, highScore;

        // Start is called before the first frame update
        void Start()
        {
            highScore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();

        }

        public void GameOver(){
            gameOverPanel.SetActive(true);
            scorePanel.SetActive(false);
            // StopAllCoroutines ends the endless spawn loops that LevelGenerator started, so no
            // more objects appear.
            levelGenerator.GetComponent<LevelGenerator>().StopAllCoroutines();
            playerStop.force = 0.0f;
            
        
        }

        public void Score(int score){
            realTimeScore.text = score.ToString("0");

            // For example, with a stored 12 and a score of 13, 13 is saved and shown.
            if(score > PlayerPrefs.GetInt("HighScore", 0))
                {
                    // Save the new high score
                    PlayerPrefs.SetInt("HighScore", score);
                    highScore.text = score.ToString();
                }
        }
    }
