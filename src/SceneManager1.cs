/*
 * Runs the play loop: it places the bike at the start point, takes one bike health per timer
 * cycle, keeps the bike inside a narrow horizontal band, turns keyboard input into turns and
 * repairs, and tracks the repair-kit count shown through WriteText. Victory returns to the menu
 * scene and a loss reloads the play scene, both after resetting the bike.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager1 : MonoBehaviour
{

    public PlayerCharacter playerCharacter;
    private Transform bikeTransform;

    public float timerMax;
    private float currentTime;

    public float difficultyModifier;

    public WriteText displayText;

    [SerializeField]
    private Transform startPoint;

    [SerializeField]
    private int repairKitInventory;

    // Start is called before the first frame update
    void Start()
    {
        
        bikeTransform = playerCharacter.GetComponent<Transform>();
        bikeTransform.position = startPoint.position;
        bikeTransform.rotation = startPoint.rotation;

        // This adds one to the inspector value, so a starting count of 0 becomes 1, and it also
        // writes the first count to the text display.
        modRepairKit(1); //initializes the count of repair kits. 

    }

    // Update is called once per frame
    void Update()
    { 
        TimerBoi();

        // With difficultyModifier 2 and timerMax 10 the bike loses one health every 5 seconds;
        // resetting to 0 drops any overshoot past timerMax.
        if (currentTime >= timerMax) 
        {
            ChangeBikeHealth(-1);
            
            currentTime = 0;
        }

        // Crossing x = 2 or -2 snaps the bike back to 1.9 or -1.9 and to the start rotation, so it
        // faces straight again.
        if (bikeTransform.position.x > 2f)
        {
            bikeTransform.SetPositionAndRotation(new Vector3(1.9f, bikeTransform.position.y, bikeTransform.position.z), startPoint.rotation);
        }
        if (bikeTransform.position.x < -2) 
        {
            bikeTransform.SetPositionAndRotation(new Vector3(-1.9f, bikeTransform.position.y, bikeTransform.position.z), startPoint.rotation); 
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            TryRepair();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            playerCharacter.TurnLeft();
        }


        if (Input.GetKeyDown(KeyCode.D))
        {
            playerCharacter.TurnRight();
        }

        if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D))
        {
            playerCharacter.StraightenOut(startPoint);
        }
        

        



    }

 
    private void ChangeBikeHealth(int number)
    {
        playerCharacter.ModHealth(number);
    }

    private void TimerBoi()
    {
        currentTime = currentTime + difficultyModifier * Time.deltaTime;
    }
    
    private void TryRepair()
    {
        if (repairKitInventory > 0)
        {
            playerCharacter.TriggerRepair();
            modRepairKit(-1);
        }
    }

    public void modRepairKit(int mod)
    { 
        repairKitInventory = repairKitInventory + mod;
        displayText.ChangeMessageTo("Repair Kits Remaining " + repairKitInventory);
    }

    public void TriggerVictory()
    {   
        playerCharacter.ResetMe(startPoint);
        SceneManager.LoadScene("MenuScene");
    }

    public void TriggerLose()
    {
        playerCharacter.ResetMe(startPoint);
        SceneManager.LoadScene("PlayScene");
    }

}
