/*
 * The player's skins: shows the trial skin (DataMgr.CurSkinIndex) when one is set, else the chosen
 * one (DataMgr.SkinViewSkinIndex), and passes the fish's animations to it.
 */
using UnityEngine;

public class PlayerSkinMgr : MonoBehaviour
{
    public static PlayerSkinMgr Instance;

    public Skin[] Skins;
    public Skin curSkin;

    void Awake()
    {
        Instance = this;
        int index = DataMgr.Instance.CurSkinIndex != 0 ? DataMgr.Instance.CurSkinIndex : DataMgr.Instance.SkinViewSkinIndex;
        for (int i = 0; i < Skins.Length; i++)
        {
            Skins[i].gameObject.SetActive(i == index);
        }
        curSkin = Skins[index];
    }

    public void Run()
    {
        curSkin.Run();
    }

    public void Idle()
    {
        curSkin.Idle();
    }

    public void EatFish()
    {
        curSkin.EatFish();
    }
}
