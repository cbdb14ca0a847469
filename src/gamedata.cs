/*
 * Live counts of the level's fish, one per FishID.
 */
using System.Collections.Generic;

public class gamedata
{
    private static gamedata instance;

    public static gamedata Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new gamedata();
            }
            return instance;
        }
    }

    public List<int> Fishlist = new List<int>();

    /// <summary>
    /// The list is sized once, when Instance is first read, from the current length of DataMgr's
    /// fishDataList. It is not resized or reset here.
    /// </summary>
    private gamedata()
    {
        for (int i = 0; i < DataMgr.Instance.fishDataList.Count; i++)
        {
            Fishlist.Add(0);
        }
    }
}
