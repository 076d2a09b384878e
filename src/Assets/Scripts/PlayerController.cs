/*
 * Holds the player's three stats, moves the player sideways and decides the ending. Power-ups call
 * the Change methods, which clamp a stat and push its ratio into the matching bar's static field.
 * Update checks the stats each frame and writes an ending code into CanvasText.gameEnding through
 * GameEnd.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float speed = 3.0f;

    /// <summary>
    /// The win and loss thresholds in Update are fixed at 80 and 100, not taken from these maxima.
    /// </summary>
    public int maxConfidence = 100;
    public int maxRomance = 100;
    public int maxFinance = 100;

    private AudioSource audioSource;

    private Rigidbody2D rigidbody2d;
    private int currentConfidence;
    private int currentRomance;
    private int currentFinance;
    private int losingCondition;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        rigidbody2d= GetComponent<Rigidbody2D>();
        currentConfidence = 0;
        currentRomance= 0;
        currentFinance= 0;
    }

    // Update is called once per frame
    void Update()
    {
        // condition in which player will win
        if (currentConfidence >= 80 && currentRomance >= 80 && currentFinance >= 80)
        {
            GameEnd(0);
        }

        // The checks run in order, and each one overwrites gameEnding, so a loss replaces a win in
        // the same frame. For example, confidence 100, romance 85 and finance 80 first set 0 and
        // then 1, leaving 1.
        if (currentConfidence >= 100)
        {
            losingCondition = 1;
            GameEnd(1);
        }

        if (currentRomance >= 100)
        {
            losingCondition = 2;
            GameEnd(2);
        }

        if (currentFinance >= 100)
        {
            losingCondition = 3;
            GameEnd(3);
        }

    }

    void FixedUpdate()
    {
        float horizontalMove = Input.GetAxis("Horizontal");

        Vector2 position = rigidbody2d.position;
        // The horizontal axis lies between -1 and 1, so at speed 3 the player moves at most 3
        // units per second. Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        position.x = position.x + horizontalMove * speed * Time.deltaTime;

        rigidbody2d.MovePosition(position);
    }

    // change player's confidence level
    public void ChangeConfidence(int amount)
    {
        currentConfidence = Mathf.Clamp(currentConfidence + amount, 0, maxConfidence);
        Debug.Log("Confidence level = " + currentConfidence + "/" + maxConfidence);
        // The cast to float comes before the division, because integer division would give 0 until
        // the stat is full. For example, 45 out of 100 gives a fillAmount of 0.45.
        ConfidenceBar.confidencePercent = (float) currentConfidence / maxConfidence;
    }

    // change player's romance level
    public void ChangeRomance(int amount)
    {
        currentRomance = Mathf.Clamp(currentRomance + amount, 0, maxRomance);
        Debug.Log("Romance level = " + currentRomance + "/" + maxRomance);
        RomanceBar.romancePercent = (float) currentRomance / maxRomance;
    }

    // change player's finance level
    public void ChangeFinance(int amount)
    {
        currentFinance = Mathf.Clamp(currentFinance + amount, 0, maxFinance);
        Debug.Log("Finance level = " + currentFinance + "/" + maxFinance);
        FinanceBar.financePercent = (float) currentFinance / maxFinance;

    }

    //sets the ending of the game to be shown on final scene
    // 0 = happy, 1 = conf ending, 2 = romance ending, 3 = fin ending
    public void GameEnd(int mode)
    {
        Debug.Log("Game is Lost");
        CanvasText.gameEnding = mode;

    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
