/*
 * Decides from the platform, the ad tags and the channel whether ads and payments may be offered.
 */
using System;
using VELMENEX.DevKit;
using UnityEngine;
using UnityEngine.UI;

public class TJCfgHelp : MonoBehaviour
{
    //tags展示广告管理 暂对华为展示
    public static bool TJCfgCanShowAD()
    {
        Debug.Log("TJCfg" + TJCfg.adOpen);
        Debug.Log("TJAds.tags count" + TJAds.tags.Count);
        // On iOS and Android the channel tag alone allows ads, other tags defer to TJCfg.adOpen,
        // and an empty tag list means no ads. Every other platform, the editor included, returns
        // true.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                //移动平台：1.channel读取的num大于1则不显示广告
                if (TJAds.tags.Contains(TJAds.Tag.channel))
                {
                    Debug.Log("-----------------Tag.channel----------------------");
                    return true; //判断为华为应用市场则开广告（认为为true）
                }

                if (TJAds.tags.Count >= 1 && !TJAds.tags.Contains(TJAds.Tag.channel)) //之前检测过且不是华为判断为false
                {
                    Debug.Log("------Tag.no.channel-tags.Count >= 1---------------");
                    if (TJCfg.adOpen) //之前检测过,ADCloseorOpen为true则显示广告
                    {
                        return true;
                    }
                    else return false;
                }

                // Tags that have not been filled yet count as ads off.
                if (TJAds.tags.Count <= 0) //之前都没检测过判断为华为不开广告（认为为false）
                {
                    Debug.Log("------------------tags.Count<=0-------------------");
                    return false;
                }

                return false;
        }

        return true;//非移动平台
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public static bool TJCfgCanShowPay()
    {
        // Payment is offered only on the huawei channel, and the comparison is exact and
        // case-sensitive.
        if (TJApp.channel.Equals("huawei"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
