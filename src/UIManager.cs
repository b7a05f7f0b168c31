/*
 * Button handlers that move between scenes by build index. Play loads the next scene, Home the
 * previous one, Restart reloads the current one, and Quit exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class UIManager : MonoBehaviour 
{

    public void Play()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void Restart()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void Quit()
    {

        Application.Quit();
    }

    public void Home()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

}
