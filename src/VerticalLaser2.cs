using UnityEngine;

public class VerticalLaser2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The end piece lasts one second.
        Invoke("Kill", 1f); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Kill() {
        Destroy(this.gameObject); 
    }
}
