/*
 * Moves the bike forward each frame along its own up axis, swaps its sprite, and reports losses,
 * goals and repair-kit pickups to SceneManager1. SceneManager1 in turn drives its turning, health
 * loss and repairs through the public methods. TriggerRepair only sets a flag, and the next Update
 * carries out the repair: it restores full health instead of moving the bike that frame.
 */
using UnityEngine;

public class PlayerCharacter : MonoBehaviour
{
    private int bikeHealth;

    [SerializeField]
    private int maxBikeHealth;

    [SerializeField]
    private Rigidbody2D bikeBody;

    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private bool isRepairing;

    [SerializeField]
    SceneManager1 SM;

    [SerializeField]
    SpriteRenderer spriteBoi;

    public Sprite healthBoi;
    public Sprite hurtBoi;

    // Start is called before the first frame update
    void Start()
    {
        bikeHealth = maxBikeHealth;
        bikeBody = GetComponent<Rigidbody2D>();
        spriteBoi = GetComponent<SpriteRenderer>();

    }

    // Update is called once per frame
    void Update()
    {
        if (isRepairing == false)
        {
            MoveBike(Vector3.up * moveSpeed);

            // With maxBikeHealth 5, health must drop three times, to 2, before the hurt sprite
            // shows; only the repair branch puts the healthy sprite back.
            if (bikeHealth < 3)
            {
                spriteBoi.sprite = hurtBoi;
            }

            // TriggerLose resets this bike to the start point and reloads the play scene.
            if (bikeHealth <= 0)
            {
                SM.TriggerLose();
                return;
            }
        } 
        else 
        {
            bikeHealth = maxBikeHealth;
            print("Just Repaired. Health is " + bikeHealth);
            isRepairing = false;
            spriteBoi.sprite = healthBoi;
        }

    }

    /// <summary>
    /// Kits are deactivated rather than destroyed, so they stop colliding once picked up, and each
    /// one adds one to the kit count kept by SceneManager1.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "RepairKit")
        {
            collision.gameObject.SetActive(false);
            print("hit a kit");
            SM.modRepairKit(1);

        }

        if (collision.gameObject.tag == "Goal")
        {
            print("Goal!");
            SM.TriggerVictory();
        }
    }

    public int GetHealth()
    {
        return bikeHealth;
    }

    public void ModHealth(int modBy)
    {
        bikeHealth = bikeHealth + modBy;
        print(bikeHealth);
    }

    public void TriggerRepair()
    {
        isRepairing = true;
    }

    private void MoveBike(Vector3 direction)
    {
        transform.Translate(direction);
    }

    public void TurnLeft()
    {
        transform.Rotate(0, 0, 25);
    }

    public void StraightenOut(Transform origPoint)
    {
        transform.rotation = origPoint.rotation;
    }

    public void TurnRight()
    {
        transform.Rotate(0, 0, -25);
    }

    public void ResetMe(Transform startPoint)
    {
        transform.SetPositionAndRotation(startPoint.position, startPoint.rotation);
        bikeHealth = maxBikeHealth;
        isRepairing = false;
        
    }

    

}
