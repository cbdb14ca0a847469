/*
 * Shows a native ad panel that falls back to DefeatNode when no ad is available. On enable, it
 * shows the fallback, or nothing when its parent is named BoxItem or AirBox. After 0.1 s of real
 * time, it loads an ad from Manager.GetNative, reusing one already loaded, reports the impression,
 * and fills the title, description and three images. A click is reported to the ad, then the panel
 * either hides itself inside those two parents or loads a fresh ad.
 */
using System.Collections;
using System.Collections.Generic;
using VELMENEX.SDK.oppo.mobad;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 原生广告
/// </summary>
public class nativeTest : MonoBehaviour
{
    [Header("原生广告获取不到展示默认节点")]
    public GameObject DefeatNode;
    [Header("原生广告节点")]
    public GameObject NativeNode;
    public Image icon;
    public Image image;
    public Image logo;
    public Text title;
    public Text desc;
    public Button CloseBtn;
    NativeData data;
    void Awake()
    {
        CloseBtn.onClick.AddListener(Close);
        // Outside the matching channel, the whole panel deactivates itself at startup.
        if (TJApp.channel!="oppo")
        {
            Debug.Log("????");
            gameObject.SetActive(false);
        }
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {

        ShowDefeatNode();
        StartCoroutine(DelayShowNext());
    }

    private void ShowDefeatNode()
    {
        // Inside a BoxItem or AirBox parent, both nodes stay hidden until an ad arrives, so no
        // fallback is shown there.
        if (transform.parent.name== "BoxItem" || transform.parent.name == "AirBox")
        {
            DefeatNode.SetActive(false);
            NativeNode.SetActive(false);
            return;
        }
        DefeatNode.SetActive(true);
        NativeNode.SetActive(false);
    }

    private void ShowNativeNode()
    {
        DefeatNode.SetActive(false);
        NativeNode.SetActive(true);
    }

    void Start()
    {

    }

    IEnumerator DelayShowNext()
    {
        // Waiting in real time lets the delayed load run even while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(0.1f);
        ShowNext(false);
    }
    void ShowNext(bool canRefresh = true)
    {
        // canRefresh true always fetches a new ad; false fetches only when none is cached, so
        // re-enabling the panel shows the same ad again.
        if (canRefresh)
        {
            data = Manager.GetNative();
        }
        else if (data == null)
        {
            data = Manager.GetNative();
        }
        if (data != null)
        {
            ShowNativeNode();
            data.OnShow();
            if (title != null)
            {
                title.text = data.title;
            }
            if (desc != null)
            {
                desc.text = data.desc;
            }
            // Images arrive through callbacks, possibly later, and each target is null-checked
            // because any of the three may be left unassigned.
            FileCache.Get(data.iconUrl, (Sprite sp) =>
            {
                if (icon != null)
                {
                    icon.sprite = sp;
                }
            });
            FileCache.Get(data.imgUrl, (Sprite sp) =>
            {
                if (image != null)
                {
                    image.sprite = sp;
                }
            });
            FileCache.Get(data.logoUrl, (Sprite sp) =>
            {
                if (logo != null)
                {
                    logo.sprite = sp;
                }
            });
        }
        else
        {
            ShowDefeatNode();
            Debug.Log("暂无数据");
        }
    }
    public void OnNativeClick()
    {
        Debug.Log("点击了native");
        if (data != null)
        {
            data.OnClick();
        }

        // The click is reported before the panel hides or moves on, so the ad records it even when
        // the panel closes.
        if (transform.parent.name == "BoxItem" || transform.parent.name == "AirBox")
        {
            gameObject.SetActive(false);
            return;
        }
        ShowNext();

    }
}
