using UnityEngine;

public class Boom : Fish
{
    public override void Start()
    {
        base.Start();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
