using UnityEngine;

public class GameobjectClose : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
