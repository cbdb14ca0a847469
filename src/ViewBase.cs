/*
 * Shows and hides its GameObject, fading a CanvasGroup when aniType is Alpha. Enter fades in over
 * 0.1 s. Exit fades out over 0.3 s and deactivates only when the fade completes.
 */
using UnityEngine;
using DG.Tweening;

public class ViewBase : MonoBehaviour {

    public ViewAniType aniType;
    Tween exitTween;
	// Use this for initialization
	void Start () {
		
	}

    //打开界面时触发
    public virtual void Enter()
    {
        gameObject.SetActive(true);
        if (exitTween != null) exitTween.Kill();//a pending close must not hide it again
        if (aniType == ViewAniType.Alpha)
        {
            // The Alpha type needs a CanvasGroup on the same object.
            CanvasGroup c = GetComponent<CanvasGroup>();
            c.alpha = 0;
            DOTween.To(() => c.alpha, x => c.alpha = x, 1, 0.1f).SetUpdate(true);
        }
    }

    //关闭界面时触发
    public virtual void Exit()
    {
        if (aniType == ViewAniType.Alpha)
        {
            CanvasGroup c = GetComponent<CanvasGroup>();
            exitTween = DOTween.To(() => c.alpha, x => c.alpha = x, 0, 0.3f).SetUpdate(true).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
        else if (aniType == ViewAniType.None)
        {
            gameObject.SetActive(false);
        }
    }
}
