using UnityEngine;

public class MURDER : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Quits the application twelve seconds after this object starts.
        Invoke("OBLIVION", 12f); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OBLIVION() {
        Debug.Log("cya nerd"); 
        Application.Quit(); 
    }
}
