/*
 * The game's data table, loaded by DataMgr from Resources "Asset/DataAsset".
 */
using System.Collections.Generic;
using UnityEngine;

public class DataAsset : ScriptableObject
{
    public List<FishData> fishDataList;
    public List<LevelData> levelDataList;
    public List<TaskData> taskDataList;
}
