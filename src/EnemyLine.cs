/*
 * Moves an enemy back and forth along a line one step per second, and lets other code hide its
 * first child's collider and sprite for four seconds.
 */
using UnityEngine;

public class EnemyLine : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("MainMovement", 1, 1); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    //Variables
    public Vector3 movementVector = new Vector3(1, 0, 0);
    public int lineLength = 3;
    private int currentPosition; 
    private bool goingForward = true; 


    /// <summary>
    /// currentPosition counts steps from the start, 0 to lineLength, and each end costs one tick
    /// spent turning instead of moving: with lineLength 3 it moves on ticks 1–3, turns on 4,
    /// returns on 5–7, turns on 8.
    /// </summary>
    void MoveForward() {
        if (currentPosition < lineLength) {
            transform.position += movementVector;
            currentPosition++; 
        } else {
            transform.Rotate(180, 0, 0);
            goingForward = false; 
        }
    }

    void MoveBackwards() {
        if (currentPosition > 0) {
            transform.position -= movementVector;
            currentPosition--;
        } else {
            transform.Rotate(180, 0, 0);
            goingForward = true;
        }
    }

    void MainMovement() {
        if (goingForward) {
            MoveForward(); 
        } else {
            MoveBackwards(); 
        }
    }


    // Public methods 

    public void DisableFOV() {
        transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; 
        // A second call within four seconds schedules another EnableFOV, and the first one to fire
        // shows the child again.
        Invoke("EnableFOV", 4); 
    }

    public void EnableFOV() {
        transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
    }
}
