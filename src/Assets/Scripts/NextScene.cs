using UnityEngine.SceneManagement;
using UnityEngine;

public class NextScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Loads the scene with the next build index, so the build order sets the sequence of
        // scenes.
        if (Input.GetKeyDown(KeyCode.X))
        {
            // query active scene then move to next scene
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
