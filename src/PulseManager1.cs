/*
 * Runs one line of typed code as a string of one-letter orders, one per second, moving the pulse
 * on the grid or acting on what it sits over. Start copies the four strings from the object tagged
 * ProgramLevelManager and keeps the one at pulseIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class PulseManager1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>(); 

        programLevelManager = GameObject.FindGameObjectWithTag("ProgramLevelManager");
        ordersList[0] = programLevelManager.GetComponent<ProgramLevelManager>().inputCode1;
        ordersList[1] = programLevelManager.GetComponent<ProgramLevelManager>().inputCode2;
        ordersList[2] = programLevelManager.GetComponent<ProgramLevelManager>().inputCode3;
        ordersList[3] = programLevelManager.GetComponent<ProgramLevelManager>().inputCode4;

        // pulseIndex must be 0–3 to pick one of the four strings.
        orders = ordersList[pulseIndex]; 
        // Keeps firing after the string is used up; NextAction then does nothing.
        InvokeRepeating("NextAction", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Variables
    private GameObject programLevelManager; 

    public int pulseIndex;

    private string orders;

    /// <summary>
    /// Value 1 is layer 0 only, so unless changed in the Inspector the 'a' and 'x' orders see only
    /// colliders on that layer.
    /// </summary>
    public LayerMask mask = 1;
    private Collider2D otherCollider;
    public string[] ordersList = new string[] {
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty
    };

    // Values
    public int totalEnergy;
    public int movementCost;
    public int actionCost;

    // Sprites
    public Sprite doorSprite; 

    // Animator
    public Animator anim; 

    

    // Methods
    void NextAction() {

        // Each tick reads and then drops the first character, so "rrw" moves right, right, then
        // waits. u, d, l and r move one unit and subtract movementCost; 'w' and any other
        // character, capitals included, just use up a tick.
        if (orders.Length > 0) {
            if (orders[0] == 'u') {
                transform.position = transform.position + new Vector3(0, 1, 0);
                totalEnergy -= movementCost;
            } else if (orders[0] == 'd') {
                transform.position = transform.position + new Vector3(0, -1, 0);
                totalEnergy -= movementCost;
            } else if (orders[0] == 'l') {
                transform.position = transform.position + new Vector3(-1, 0, 0);
                totalEnergy -= movementCost;
            } else if (orders[0] == 'r') {
                transform.position = transform.position + new Vector3(1, 0, 0);
                totalEnergy -= movementCost;
            } else if (orders[0] == 'w') {
       
            } else if (orders[0] == 'a') {
                // Acts on the first collider within 0.2 units: opens a door, turns a camera or
                // disables an enemy's first child for four seconds, then plays the pulse's
                // explosion; other tags are ignored.
                otherCollider = Physics2D.OverlapCircle(new Vector2(transform.position.x, transform.position.y), 0.2f, mask.value);
                if (otherCollider) {
                    Debug.Log(otherCollider.gameObject.tag);
                    if (otherCollider.gameObject.tag == "Door") {
                        otherCollider.gameObject.GetComponent<Door>().OpenDoor();
                        ExplodePulse();

                    } else if (otherCollider.gameObject.tag == "Camera") {
                        otherCollider.gameObject.GetComponent<CameraScript>().TurnCamera();
                        ExplodePulse(); 
                    } else if (otherCollider.gameObject.tag == "Enemy") {
                        otherCollider.gameObject.GetComponent<EnemyLine>().DisableFOV();
                        ExplodePulse();
                    }
                }
                
            } else if (orders[0] == 'x') {
                // Only a camera reacts, and unlike 'a' the pulse does not play its explosion.
                otherCollider = Physics2D.OverlapCircle(new Vector2(transform.position.x, transform.position.y), 0.2f, mask.value);
                if (otherCollider) {
                    Debug.Log(otherCollider.gameObject.tag);
                    if (otherCollider.gameObject.tag == "Camera") {
                        Debug.Log("destruyo la camara?"); 
                        otherCollider.gameObject.GetComponent<CameraScript>().ExplodeCamera();
                    }
                }
            }
            orders = orders.Substring(1);
        } 
    }

    public void ExplodePulse() {
        anim.Play("Pulse 1 Explosion"); 
    }
}
