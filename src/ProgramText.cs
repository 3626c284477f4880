using UnityEngine;

public class ProgramText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Looks up the persistent manager by tag; it is null if none exists in the scene.
        programLevelManager = GameObject.FindGameObjectWithTag("ProgramLevelManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    // Variables 
    public GameObject programLevelManager; 
}
