/*
 * Shows short toast messages. Each call clones the tip prefab under this object, sets its text,
 * slides it up and destroys it when the tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HintMgr : MonoBehaviour {

    public static HintMgr Instance;
    public GameObject tipManeger;
    void Awake()
    {
        // Instance is set in Awake, so callers on other objects can use it from Start onward.
        Instance = this;   
    }
   
    public void ShowToast(string text)
    {
        GameObject tipObj = Instantiate(tipManeger);
         tipObj.GetComponentInChildren<Text>().text = text;
        // Passing false keeps the prefab's local layout rather than its world position under the
        // new parent.
        tipObj.transform.SetParent(this.transform, false);
        tipObj.transform.DOLocalMoveY(100, 1).OnComplete(() => {
                Destroy(tipObj);
        });

        tipObj.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
