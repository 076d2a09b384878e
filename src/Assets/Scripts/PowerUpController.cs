/*
 * Drives one falling pickup. Awake picks a random fall speed and one of three stat types, and sets
 * the sprite and animator to match. FixedUpdate moves it down and removes it at the floor.
 * Touching the player plays a sound and raises the matching stat by 5 before the pickup is
 * removed.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour
{
    private Rigidbody2D rigidbody2d;
    private SpriteRenderer spriteRenderer;
    private Animator animator;

    public AudioClip collectedClip;

    public Sprite confidence;
    public Sprite romance;
    public Sprite finance;

    //specifies how fast it will fall
    private float speed;

    //what type of powerup the object will be
    private int powerUpType;

    void Awake()
    {
        rigidbody2d = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();

        // This is the float overload, so each pickup falls at a steady speed between 0.5 and 1
        // units per second.
        speed = Random.Range(0.5f, 1.0f);
        // The integer overload excludes its upper bound, so the type is 1, 2 or 3, and every case
        // in the switch below can be reached.
        powerUpType = Random.Range(1, 4);

        // 1 = confidence, 2 = romance, 3 = finance
        switch(powerUpType)
        {
            case 1 :
                spriteRenderer.sprite = confidence;
                animator.SetInteger("poweruptype", 1);
                break;
            case 2:
                spriteRenderer.sprite = romance;
                animator.SetInteger("poweruptype", 2);
                break;
            case 3:
                spriteRenderer.sprite = finance;
                animator.SetInteger("poweruptype", 3);
                break;
        }

    }

    void FixedUpdate ()
    {
        Vector2 position = rigidbody2d.position;

        position.y = position.y - speed * Time.deltaTime;

        rigidbody2d.MovePosition(position);

        // destroy if object reaches the floor
        RaycastHit2D hit = Physics2D.Raycast(rigidbody2d.position - Vector2.up * 0.08f, -Vector2.up, 0.01f);
         
        if (hit.collider != null)
        {
            if (hit.collider.gameObject.name == "Floor")
            {
                Debug.Log("collide (name) : " + hit.collider.gameObject.name);

                Destroy(this.gameObject);
            }
        }
    }

    //if player has collided with powerup, destroy powerup
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.gameObject.name == "Floor" || other.collider.gameObject.name == "Player")
        {
            if (other.collider.gameObject.name == "Player")
            {
                // Each pickup adds 5 to one stat, so starting from 0 the player needs 16 of one
                // type to reach 80 and 20 to reach 100.
                PlayerController player = other.collider.GetComponent<PlayerController>();
                player.PlaySound(collectedClip);

                // 1 = confidence, 2 = romance, 3 = finance
                switch(powerUpType)
                {
                    case 1 :
                        player.ChangeConfidence(5);
                        break;
                    case 2:
                        player.ChangeRomance(5);
                        break;
                    case 3:
                        player.ChangeFinance(5);
                        break;
                }
                    
            
            }
            // This runs for both the floor and the player, so contact with either one removes the
            // pickup.
            Destroy(this.gameObject);
        }

    }
}
