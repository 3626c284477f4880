using UnityEngine;

/// <summary>
/// One segment of a laser beam that spawns the next segment and dies after 1.1 seconds.
/// </summary>
public class Laser : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // After 0.5 seconds the next segment spawns one tile on, so the beam grows by one tile
        // every half second.
        Invoke("SpawnLaser", .5f);
        Invoke("Kill", 1.1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Variables ==================
    public Vector3[] laserVectors = new Vector3[] {
        new Vector3(-1, 0, 0),
        new Vector3(0, 1, 0),
        new Vector3(1, 0, 0),
        new Vector3(0, -1, 0)
    };
    public GameObject cameraLaser;
    public int vectorPicked;
    public GameObject laser2; 
    // =============================

    void Kill() {
        // Detaching lets child segments outlive this one.
        transform.DetachChildren();
        Destroy(gameObject);
    }

    void SpawnLaser() {
        // The first segment reads direction from the camera, later ones from their parent segment;
        // the parent must be named exactly Camera. One that a camera turn detached keeps the direction
        // the camera gave it.
        if (transform.parent && transform.parent.name.Equals("Camera")) {
            vectorPicked = transform.parent.GetComponent<CameraScript>().vectorPicked;
        } else if (transform.parent) {
            vectorPicked = transform.parent.GetComponent<Laser>().vectorPicked;
        }
        // The new segment is parented to this one so the chain can read the direction.
        Instantiate(cameraLaser, transform.position + laserVectors[vectorPicked], Quaternion.identity, transform);
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // A wall ends the beam: a short lived end piece replaces this segment.
        if (other.gameObject.tag == "Wall")
        {
            Instantiate(laser2, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
