using UnityEngine;
using DG.Tweening;

public class ViewBase : MonoBehaviour {

    public ViewAniType aniType;
	// Use this for initialization
	void Start () {
		
	}

    //打开界面时触发
    public virtual void Enter()
    {
        gameObject.SetActive(true);
        if (aniType == ViewAniType.Alpha)
        {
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
            DOTween.To(() => c.alpha, x => c.alpha = x, 0, 0.3f).SetUpdate(true).OnComplete(() =>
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
