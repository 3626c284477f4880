/*
 * Emits laser beams from a camera every half second and lets other code turn it a quarter turn
 * clockwise, turn it back five seconds later, or blow it up. vectorPicked (0–3) is the direction
 * index shared with the beams, and firstVector is the spawn offset, half a unit along that
 * direction. Turning detaches the live beams first, so beams already fired keep their path while
 * new ones follow the new heading.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>(); 
        // Fires a beam at once and then every half second until ExplodeCamera cancels it.
        InvokeRepeating("SpawnLaser", 0f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Variables ============
    public Vector3[] laserVectors = new Vector3[] {
        new Vector3(-1, 0, 0),
        new Vector3(0, 1, 0),
        new Vector3(1, 0, 0),
        new Vector3(0, -1, 0) 
    };
    public GameObject cameraLaser;
    public GameObject cameraVerticalLaser; 
    public Vector3 firstVector;
    public int vectorPicked; 
    public Animator anim; 
    // ======================

    void SpawnLaser() {
        // Even indices (0 left, 2 right) use the horizontal prefab and odd ones (1 up, 3 down) the
        // vertical one, matching the order of laserVectors in the laser scripts.
        if (vectorPicked % 2 == 0) {
            // Lasers are parented to the camera so Laser.SpawnLaser can read vectorPicked from its
            // parent; each also takes it now, for when a turn detaches it before it reads.
            Instantiate(cameraLaser, transform.position + firstVector, Quaternion.identity, transform).GetComponent<Laser>().vectorPicked = vectorPicked;
        } else {
            Instantiate(cameraVerticalLaser, transform.position + firstVector, Quaternion.identity, transform).GetComponent<VerticalLaser>().vectorPicked = vectorPicked;
        }
    }

    public void TurnCamera() {
        transform.DetachChildren(); 
        Debug.Log("todo ok"); 
        // Steps the index forward, 3 wrapping to 0, and sets firstVector to half of the new
        // direction: from 0 the index becomes 1 and the offset (0, .5, 0). An index outside 0–3
        // changes nothing but still schedules the turn back.
        switch (vectorPicked) {
            case 0:
                firstVector = new Vector3(0, .5f, 0); 
                vectorPicked++;
                transform.Rotate(0, 0, -90);
                break;
            case 1:
                firstVector = new Vector3(.5f, 0, 0);
                vectorPicked++;
                transform.Rotate(0, 0, -90);
                break;
            case 2:
                firstVector = new Vector3(0, -.5f, 0);
                vectorPicked++;
                transform.Rotate(0, 0, -90);
                break;
            case 3:
                firstVector = new Vector3(-.5f, 0, 0);
                vectorPicked = 0;
                transform.Rotate(0, 0, -90);
                break;
        }
        Invoke("TurnCameraBack", 5f); 
    }

    public void TurnCameraBack() {
        transform.DetachChildren();
        // Inverse of TurnCamera: the index steps back with 0 wrapping to 3, and the offset is
        // again half of the new direction.
        switch (vectorPicked) {
            case 0:
                firstVector = new Vector3(0, -.5f, 0);
                vectorPicked = 3; 
                transform.Rotate(0, 0, 90);
                break;
            case 1:
                firstVector = new Vector3(-.5f, 0, 0);
                vectorPicked--;
                transform.Rotate(0, 0, 90);
                break;
            case 2:
                firstVector = new Vector3(0, .5f, 0);
                vectorPicked--;
                transform.Rotate(0, 0, 90);
                break;
            case 3:
                firstVector = new Vector3(.5f, 0, 0);
                vectorPicked--;
                transform.Rotate(0, 0, 90);
                break;
        }
    }

    public void ExplodeCamera() {
        // Cancels every pending Invoke on this component: both the beam spawner and any scheduled
        // TurnCameraBack.
        CancelInvoke(); 
        anim.Play("Camera Explosion Animation"); 
    }


}
