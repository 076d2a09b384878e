/*
 * Shows the end-of-game message on a UI Text and halts play once an ending has been chosen. The
 * static gameEnding is the shared channel: PlayerController writes a code from 0 to 3 into it.
 * Update reads it every frame to pick the message, disable the spawner and the power-ups, and wait
 * for X to reload the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasText : MonoBehaviour
{
    /// <summary>
    /// 5 means no ending yet. Any other value stops play, including 4, which shows no text.
    /// </summary>
    public static int gameEnding = 5;

    public GameObject randomSpawn;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Text>().text = string.Empty;
        // Static fields keep their value across scene loads, so this reset is what lets a reloaded
        // scene start playing again.
        gameEnding = 5;
    }

    // Update is called once per frame
    void Update()
    {
        switch (gameEnding)
        {
            case 0:
                GetComponent<Text>().text = "You managed to strive forward as a person while maintaining a healthy relationship. Press 'x' to play again.";
                GetComponent<Text>().fontSize = 30;
                break;
            case 1:
                GetComponent<Text>().text = "You became a narcissist after putting too much effort on your own looks. Press 'x' to play again.";
                GetComponent<Text>().fontSize = 30;
                break;
            case 2:
                GetComponent<Text>().text = "You broke off the relationship because you decided to become a play boy instead! Press 'x' to play again.";
                GetComponent<Text>().fontSize = 30;
                break;
            case 3:
                GetComponent<Text>().text = "You became awfully rich but you have neglected your relationship. Press 'x' to play again.";
                GetComponent<Text>().fontSize = 30;
                break;
            default:
                GetComponent<Text>().text = string.Empty;
                break;

        }

        // once an ending has been set, stop spawning and allow a restart
        if (gameEnding != 5)
        {
            randomSpawn.SetActive(false);
            // This repeats every frame while an ending is set, so power-ups that were still active
            // are switched off on later frames too.
            GameObject[] powerUps = GameObject.FindGameObjectsWithTag("powerup");

            // Loop through the array and deactivate each GameObject
            foreach (GameObject powerUp in powerUps)
            {
                powerUp.SetActive(false);
            }


            if (Input.GetKeyDown(KeyCode.X))
            {
                // reload the game scene
                SceneManager.LoadScene("SampleScene");
                randomSpawn.SetActive(true);
            }
        }


    }

}
