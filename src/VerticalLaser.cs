using UnityEngine;

/// <summary>
/// Vertical counterpart of Laser; the same timing and wall rules apply.
/// </summary>
public class VerticalLaser : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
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
        transform.DetachChildren();
        Destroy(gameObject);
    }

    void SpawnLaser() {
        // Unlike Laser, the camera parent is recognised by tag, not name. One that a camera turn
        // detached keeps the direction the camera gave it.
        if (transform.parent && transform.parent.tag == "Camera") {
            vectorPicked = transform.parent.GetComponent<CameraScript>().vectorPicked;
        } else if (transform.parent) {
            vectorPicked = transform.parent.GetComponent<VerticalLaser>().vectorPicked;
        }
        // Each new segment is placed one tile on along laserVectors[vectorPicked].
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
