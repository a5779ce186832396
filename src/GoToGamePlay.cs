using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToGamePlay : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Waits 1 second before loading build index 1.
        Invoke("PlayTheGame", 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void PlayTheGame()
    {
        SceneManager.LoadScene(1);
    }
}
