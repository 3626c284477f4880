using UnityEngine;
using UnityEngine.SceneManagement;

public class ChallengeLevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // R reloads targetScene to restart the challenge.
        if (Input.GetKeyDown(KeyCode.R)) {
            SceneManager.LoadScene(targetScene); 
        }
    }

    // Variables
    public string targetScene; 
}
