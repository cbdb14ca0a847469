/*
 * Logs the mouse screen position when this object's collider is clicked; its update methods do
 * nothing.
 */
using UnityEngine;
using LeoLuz.PlugAndPlayJoystick;
using UnityEngine.UI;

/// <summary>
/// 检测joystick的位置
/// </summary>
public class JoyStickPosCheck : MonoBehaviour
{
    public GameObject go;
    void OnMouseDown()
    {
        Debug.Log(Input.mousePosition);
    }

    void FixedUpdate()
    {

    }
    void Update()
    {
    }
}
