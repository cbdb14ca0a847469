/*
 * Base of every UI panel: OnEnter shows it on top, OnExit hides it. Closing is true while hidden.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour
{
    public bool Closing;

    //打开界面
    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        Closing = false;
    }

    //关闭界面
    public virtual void OnExit()
    {
        gameObject.SetActive(false);
        Closing = true;
    }
}
