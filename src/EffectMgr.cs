/*
 * Plays a coin burst. Ten coin copies spawn under coinParent at startPos and tween their local
 * position to endLocalPos over 0.7 s, starting 0.1 s apart (from 0.1 s to 1.0 s). Each coin plays
 * coinAudio and destroys itself on arrival, so the last lands at 1.7 s.
 */
using DG.Tweening;
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    public Transform coinPre;
    public Transform coinParent;
    public AudioClip coinAudio;

    public static EffectMgr Instance;
    void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void PlayCoinEffect(Vector3 startPos,Vector3 endLocalPos)
    {
        for (int i = 0; i < 10; i++)
        {
            var g = Instantiate(coinPre, coinParent);
            g.transform.SetParent(coinParent);
            g.transform.position = startPos;
            g.transform.DOLocalMove(endLocalPos, 0.7f).SetDelay(0.1f+ i*0.1f).OnComplete
                (() => {
                    SoundManger.Instance.PlaySound(coinAudio);
                    Destroy(g.gameObject); });
        }
    }
}
