/*
 * Measures the frame rate and lowers the screen resolution on slow devices. FPSUpdate counts
 * frames every frame and, every half second, stores the rate in an 8-slot ring buffer. A callback
 * handed to Talbevel.DelayToDo with 5f averages the buffer and scales the current resolution to
 * 50% below 15 fps or to 70% below 25 fps, in fullscreen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    private Text fpsShow;
    private bool FpsHasChange;
    private float f_UpdateInterval = 0.5f;
    private float f_LastInterval;
    private int i_Frames;
    private float f_Fps;
    Queue<float> updatePoints = new Queue<float>();
    void Awake()
    {
    }

    void Start()
    {
        Talbevel.DelayToDo(this,5f, ()=> 
        {
			//状态码 0表示正常 1表示强制降到0.5，2表示强制降到0.7
			if (IsStandFPS() == 2)
			{
				Debug.Log("当前需要更改0.7");
				// Scaling starts from Screen.currentResolution and the cast truncates; for
				// example, 1080x2340 at 0.7 becomes 756x1638.
				var screenWidth =(int) (Screen.currentResolution.width * 0.7f);
				var screenHight = (int)(Screen.currentResolution.height * 0.7f);
				Screen.SetResolution(screenWidth,screenHight,true);
			}else if (IsStandFPS() == 1)
			{
				Debug.Log("当前需要更改0.5");
				var screenWidth = (int)(Screen.currentResolution.width * 0.5f);
				var screenHight = (int)(Screen.currentResolution.height * 0.5f);
				Screen.SetResolution(screenWidth,screenHight,true);
			}
		}); 
    }

    // Update is called once per frame
    void Update()
    {
        FPSUpdate();
    }

    private void FpsUpdate()
    {
        transform.SetAsLastSibling();
        //计算FPS
        while (updatePoints.Count > 0)
        {
            if(Time.unscaledTime - updatePoints.Peek() > 1)
                updatePoints.Dequeue();
            else
            {
                break;
            }
        }
        updatePoints.Enqueue(Time.unscaledTime);
    }
    
    private void FPSUpdate()
    {
        ++i_Frames;
        // f_LastInterval starts at 0, so the first sample spans from startup. For example, 15
        // frames over 0.52 s gives about 28.8 fps.
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            //计算FPS
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            //鉴定设备,存储FPS
            fpsArray[fpsIndex] = f_Fps;
            // The index wraps at 8, so each new sample overwrites the oldest one.
            fpsIndex = (++fpsIndex) % fpsArrayLen;
        }
    }

    #region 鉴定设备
    //存储FPS长度
    const int fpsArrayLen = 8;
    //FPS索引
    int fpsIndex = 0;
    //标准FPS
    const int standardFPS = 26;
    //FPS数组
    private float[] fpsArray = new float[fpsArrayLen];

    /// <summary>
    /// 判断设备是否达标 0达标 
    /// </summary>
    int IsStandFPS()
    {
        float fpsSum = 0;
        for (int i = 0; i < fpsArray.Length; i++)
        {
            fpsSum += fpsArray[i];
        }

        // The average is over all eight slots; below 15 returns 1 (50%), below 25 returns 2 (70%),
        // and anything else returns 0.
        float aveFPS = fpsSum / fpsArray.Length;

        
        // 低于15帧，分辨率降到原来50%
        if (aveFPS < 15f)
        {
            return 1;
        }

        // 低于25帧，分辨率降到原来70%
        if (aveFPS < 25f)
        {
            return 2;
        }
        return 0;
    }

    #endregion
}
