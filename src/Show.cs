/*
 * An empty component whose Start and Update methods hold no code.
 */
using UnityEngine;

public class Show : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
