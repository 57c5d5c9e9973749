/*
 * Moves the player with a CharacterController under scaled gravity and manages stored jump charges
 * that refill one at a time after landing. It ends the run by copying the score into
 * SettingsScript and loading the lose scene. Loss comes from falling below y = −8 or, when
 * collisions are on, from both sensors on one axis reporting a crushing object at once. Collision
 * callbacks keep a list of touching objects, from which checkCollisions rebuilds the four
 * wall-contact flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController: MonoBehaviour
{
    //0 = running, 1 = jumping, 2 = landing
    public int status = 1;
    public float moveSpeed;
    public float jumpForce;
    public float jumpDelay;
    public float currJumpDelay = 0f;
    public int maxNumJumps;
    /// <summary>
    /// Starts at 0, so no jump is possible until the first landing plus jumpDelay has passed.
    /// </summary>
    public int currNumJumps = 0;

    //0 or 1 depending on hitting a wall
    private int top = 0;
    private int bottom = 0;
    private int left = 0;
    private int right = 0;

    public CharacterController controller;

    private Vector3 moveDirection;
    public float gravityScale;

    private List<GameObject> currentCollisions = new List<GameObject>();

    public GameObject cube;

    public GameObject sensorPosX;
    public GameObject sensorNegX;
    public GameObject sensorPosZ;
    public GameObject sensorNegZ;
    public GameObject scoreController;

    // Start is called before the first frame update
    void Start()
    {
        maxNumJumps = SettingsScript.Instance.maxNumJumps;
        moveSpeed = SettingsScript.Instance.playerSpeed;
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update(){
        //When toggle collision is on
        if (SettingsScript.Instance.collisionsToggle){
            //lose condition
            if (sensorPosX.GetComponent<PlayerSensorScript>().hit && sensorNegX.GetComponent<PlayerSensorScript>().hit){
                Debug.LogFormat("LOSELOSELOSE");
                playerLost();
            }
            if (sensorPosZ.GetComponent<PlayerSensorScript>().hit && sensorNegZ.GetComponent<PlayerSensorScript>().hit){
                Debug.LogFormat("LOSELOSELOSE");
                playerLost();
            }
        }

        //Player
        if (transform.position.y < -8){
            playerLost();
        }

        string str = "List contents: ";
        foreach (var item in currentCollisions)
        {
            str += item.name + ", ";
        }
        if (Input.GetKeyDown(KeyCode.R)) {
                SceneManager.LoadScene("sss");
            }
            if (Input.GetKeyDown(KeyCode.O)) {
                SceneManager.LoadScene("menu");
        }
        //Calculate jump delay
        if (currJumpDelay > 0 && status != 1){
            // The countdown runs unless airborne; once it reaches zero after landing, a charge is
            // added and the countdown restarts until maxNumJumps. With jumpDelay 2 and a maximum
            // of 3, landing empty gives 1 charge at 2 s, 2 at 4 s and 3 at 6 s.
            currJumpDelay -= Time.deltaTime;
        }
        else if(status == 2 && currNumJumps<maxNumJumps){
            currNumJumps++;
            currJumpDelay = jumpDelay;
        }

        //Horizontal controls
        float yStore = moveDirection.y;
        // The vertical speed is set aside because the input rebuilds the whole vector each frame.
        moveDirection = (transform.forward * Input.GetAxis("Vertical")) + (transform.right * Input.GetAxis("Horizontal"));
        // Normalising stops diagonal input from going faster than moveSpeed; with no input the
        // vector stays zero.
        moveDirection = moveDirection.normalized * moveSpeed;
        moveDirection.y = yStore;

        //Vertical controls
        if(controller.isGrounded)
        {
            // The first grounded frame after being airborne counts as landing, and the charge
            // countdown restarts from full.
            if(status == 1){
                status = 2;
                currJumpDelay = jumpDelay;
            }
            // Vertical speed is zeroed on the ground, but gravity below still adds a small
            // downward step, so each Move presses into the floor.
            moveDirection.y = 0f;
            // A jump spends one charge and restarts the countdown, which stays frozen while status
            // is 1.
            if (Input.GetButtonDown("Jump") && currNumJumps>0)
            {
                status = 1;
                currNumJumps--;
                currJumpDelay = jumpDelay;
                moveDirection.y = jumpForce;
            }
        }

        moveDirection.y = moveDirection.y + (Physics.gravity.y * gravityScale * Time.deltaTime);

        controller.Move(moveDirection * Time.deltaTime);
        if (transform.position.y < -20) {
            transform.position = new Vector3(0,20,0);
        }
    }

    

    private void OnCollisionEnter(Collision collision)
    {
        // Every touching object is kept so that the flags are rebuilt from all current contacts,
        // not only the one that changed.
        currentCollisions.Add(collision.gameObject);
        checkCollisions(collision);
    }
    
    private void OnCollisionExit(Collision collision)
    {
        currentCollisions.Remove(collision.gameObject);
        if (collision.collider.tag == "VertHoriObstacle") {
            int modeOfCollision = collision.gameObject.GetComponent<ObstacleController>().mode;
            switch (modeOfCollision)
            {
                case 0: top = 0;
                        break;
                case 1: left = 0;
                        break;
                case 2: bottom = 0;
                        break;
                case 3: right = 0;
                        break;
            }
        }
        checkCollisions(collision);
    }

    /// <summary>
    /// Rebuilds the flags from scratch. A sliding wall counts only when it lies on the side its
    /// mode starts from relative to the player; for example, mode 0 behind in z sets top. Fixed
    /// walls are matched by name.
    /// </summary>
    private void checkCollisions(Collision collision){
        //Reset all to 0
        top = 0;
        bottom = 0;
        left = 0;
        right = 0;
        //Find all collisions
        foreach (var collid in currentCollisions)
        {
            if(collid.tag == "VertHoriObstacle"){
                //get mode and position of the wall hit
                int mode = collid.GetComponent<ObstacleController> ().mode;
                Vector3 wallpos = collid.transform.position;
                //change the wall state accordingly if it is on the correct side
                switch (mode){
                    case 0: if(wallpos.z < transform.position.z)
                                {top = 1;}
                                break;
                    case 1: if(wallpos.x > transform.position.x)
                                {left = 1;}
                                break;
                    case 2: if(wallpos.z > transform.position.z)
                                {bottom = 1;}
                                break;
                    case 3: if(wallpos.x < transform.position.x)
                                {right = 1;}
                                break;
                }
            }
            else if (collid.name == "WallTop") {
                top = 1;
            }
            else if (collid.name == "WallBottom") {
                bottom = 1;
            }
            else if (collid.name == "WallLeft") {
                left = 1;
            }
            else if (collid.name == "WallRight") {
                right = 1;
            }
        }

    }

    private void playerLost(){
        // LoseController shows finalScore on the lose screen, so it is written before the scene
        // loads.
        SettingsScript.Instance.finalScore = scoreController.GetComponent<ScoreController>().rawScore;
        SceneManager.LoadScene("loseScreen");
    }
}
