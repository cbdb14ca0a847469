/*
 * Holds the box slots and the box sprites. At start every slot restores itself from PlayerPrefs,
 * and new boxes go into the first slot whose stored tag is the empty value. HaveNullBox and
 * CanOpen report whether any slot is empty or ready to open.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftManager : MonoBehaviour 
{
    private static GiftManager instance;
    public Sprite[] BoxImage;
    public List<GiftBox> Boxs;
   
    public static GiftManager _Instance
    {
            get
            {
                if(instance == null)
                {
                    // Found in the scene on first access and cached after that.
                    instance = GameObject.FindObjectOfType<GiftManager>();
                }
                return instance;
            }
    }
    void Start()
    {
        for (int i = 0; i < Boxs.Count; i++)
        {
            Boxs[i].InitBox();
        }
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.M))
        {
            // Range(1, 3) excludes 3, so the M key adds only Lv1 or Lv2 boxes.
            AddBoxGift(UnityEngine.Random.Range(1, 3));
        }
    }
    public bool HaveNullBox()
    {
        for (int i = 0; i < Boxs.Count; i++)
        {
            if (Boxs[i].HasBox()==(int)BoxTag.n)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Fills only the first empty slot in list order; when every slot already holds a box, the call
    /// does nothing.
    /// </summary>
    public void AddBoxGift(int type)
    {
        Debug.Log("添加宝箱"+(BoxTag)type);
        for (int i = 0; i < Boxs.Count; i++)
        {
            if (Boxs[i].HasBox()==(int)BoxTag.n)
            {
                Boxs[i].AddGift((BoxTag)type);
                return;
            }
        }
    }

    public bool CanOpen()
    {
        for (int i = 0; i < Boxs.Count; i++)
        {
            if (Boxs[i].CanOpen)
            {
                return true;
            }
        }
        return false;
    }

}
