using UnityEngine;
using UnityEngine.UI;

public class Door : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>(); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Variables;
    public Animator anim; 

    /// <summary>
    /// Opens for four seconds; the collider is disabled so the player and overlap checks pass
    /// through until CloseDoor runs.
    /// </summary>
    public void OpenDoor() {
        anim.Play("Door Animation");
        GetComponent<BoxCollider2D>().enabled = false;
        Invoke("CloseDoor", 4f); 
    }

    public void CloseDoor() {
        anim.Play("Closing Animation"); 
        GetComponent<BoxCollider2D>().enabled = true; 
    }
}
