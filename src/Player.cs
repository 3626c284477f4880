/*
 * Moves the player one grid unit per second in the last arrow direction pressed and resolves what
 * it lands on: walls and doors push it back, a victory tile loads victoryScene, and a laser or
 * enemy shows the restart image and stops the player. Update only records the direction, while
 * Move, on a one-second repeat, applies it, so a press takes effect on the next tick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        InvokeRepeating("Move", 0f, 1f); 
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            movementVector = new Vector3(0, 1, 0); 
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow)) {
            movementVector = new Vector3(0, -1, 0);
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            movementVector = new Vector3(-1, 0, 0); 
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow)) {
            movementVector = new Vector3(1, 0, 0); 
        }

        // Releasing an arrow stops movement only after a tick has seen a key held; a tap released
        // before the tick still moves one step, which FinishMove then clears.
        if (holdingDown) {
            if (Input.GetKeyUp(KeyCode.UpArrow)) {
                movementVector = new Vector3(0, 0, 0);
                holdingDown = false;
            }
            else if (Input.GetKeyUp(KeyCode.DownArrow)) {
                movementVector = new Vector3(0, 0, 0);
                holdingDown = false;
            }
            else if (Input.GetKeyUp(KeyCode.LeftArrow)) {
                movementVector = new Vector3(0, 0, 0);
                holdingDown = false;
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow)) {
                movementVector = new Vector3(0, 0, 0);
                holdingDown = false;
            }
        }
    }

    // Variables=============
    public KeyCode lastKey;
    public Vector3 movementVector;
    public Vector3 activeVector;
    public bool holdingDown;
    public Collider2D otherCollider;

    public string victoryScene; 

    public GameObject restartImage;
    // ============


    void Move() {
        AttemptMove();
        FinishMove(); 
    }

    void AttemptMove() {
        // Any key, not only an arrow, counts as held here.
        if (Input.anyKey) {
            holdingDown = true;
        }
        activeVector = movementVector;
        transform.position += activeVector;
        checkCollider();
        // Tests the new cell after stepping and undoes the step for Wall or Door, so the player
        // never stays on one.
        if (otherCollider) {
            if (otherCollider.gameObject.tag == "Wall") {
                transform.position -= activeVector;
                checkCollider();
            }
            else if (otherCollider.gameObject.tag == "Door") {
                transform.position -= activeVector;
                checkCollider();
            }
            else if (otherCollider.gameObject.tag == "VictoryTile") {
                SceneManager.LoadScene(victoryScene);
            }
            else if (otherCollider.gameObject.tag == "Laser" || otherCollider.gameObject.tag == "Enemy") {
                restartImage.GetComponent<SpriteRenderer>().enabled = true;
                // Removes only this component, which ends its key handling and repeating Move
                // while the object stays where it was hit.
                Destroy(this);
            }
        }
    }

    void FinishMove() {
        if (holdingDown == false) {
            movementVector = new Vector3(0, 0, 0);
        }
    }
        

    void checkCollider() {
        // Returns one collider within 0.2 units of the cell centre, or null.
        otherCollider = Physics2D.OverlapCircle(new Vector2(transform.position.x, transform.position.y), 0.2f);
    }


}
