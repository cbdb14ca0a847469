/*
 * Loading screen that runs two coroutines side by side. LoadScene loads the next scene
 * asynchronously with activation held back, while Load fills the bar and percentage text over
 * about five seconds and then sets A. The scene activates only once loading reports 0.9 and A is
 * true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
public class Ladinggame : MonoBehaviour {

	public Text progress;
	private float progressValue = 0.0f;
	public bool A = false;
    public Slider slider;	//进度条
    [Tooltip("下个场景的名字")]                 //下一个场景的名字
    public string nextSceneName;
    private AsyncOperation async;		//异步
	void Start () {
	StartCoroutine("LoadScene");
	StartCoroutine("Load");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    IEnumerator LoadScene()
    {
        async=SceneManager.LoadSceneAsync(nextSceneName);
        // While activation is held back, Unity reports progress only up to 0.9 and isDone stays
        // false, which is why the loop treats 0.9 as finished.
        async.allowSceneActivation=false;
        while (!async.isDone)
        {
            if (async.progress < 0.9f)
            {
                this.progressValue = async.progress;        //赋给值给进度
            }
            else
                this.progressValue = 1.0f;

            if (this.progressValue >= 0.9 && A)
            {
                async.allowSceneActivation = true;      //赋值完成后再进入场景
            }
            yield return null;
        }
    }

    IEnumerator Load()
		{
		A=false;
        // 100 steps of 0.05 s take about five seconds; the text and slider stop at 99% and 0.99
        // before A is set.
        for (int i = 0; i < 100; i++)
         {
             yield return new WaitForSeconds(0.05f);
             progress.text = "小鱼正在奔赴大海..." + i + "%";
             slider.value = i / 100f;
         }
         A=true;
        
        
	}
}
