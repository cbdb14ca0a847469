/*
 * A lazily created singleton that holds save data and static tables. Most values live in
 * PlayerPrefs behind properties, so every get reads storage and every set writes it; only some
 * setters also call Save. The constructor copies the fish, level and task lists from a Resources
 * DataAsset. A coin change is recorded as an old/new pair and announced through the static
 * coinEvent. Listeners read the pair with CheckHasCoinAni and then clear it with PlayCoinAni.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataMgr
{
    private static DataMgr instance;

    public int CurrentLevel;
    /// <summary>
    /// These hold the last coin change until PlayCoinAni zeroes them. Equal values mean there is
    /// nothing to animate.
    /// </summary>
    private int oldValueCoin;
    private int newValueCoin;

    public bool IsAdHp;
    public bool IsADSpeed;

    public static DataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataMgr();
            }
            return instance;
        }
    }


		/// <summary>
		/// The CoinNum setter raises this with no arguments, after recording the old/new pair but
		/// before writing the new total.
		/// </summary>
		public static event CoinEventHandler coinEvent;
		public int SpeedMaxNum
		{
			get
			{
				return PlayerPrefs.GetInt("speedmax", 0);
			}
			set
			{
				PlayerPrefs.SetInt("speedmax", value);
			}
		}
		/// <summary>
		/// The speed cap grows by 5 per level. SpeedMaxNum 3 gives 100 + 15 = 115 with the default
		/// SpeedMin.
		/// </summary>
		public float GetSpeedMax()
		{
			return SpeedMin + SpeedMaxNum * 5f;
		}
		public int SpeedChip
		{
			get
			{
				return PlayerPrefs.GetInt("SpeedChip", 0);
			}
			set
			{
				PlayerPrefs.SetInt("SpeedChip", value);
			}
		}




		public int HpMaxNum
		{
			get
			{
				return PlayerPrefs.GetInt("HpUpperLimit", 0);
			}
			set
			{
				PlayerPrefs.SetInt("HpUpperLimit", value);
			}
		}
		/// <summary>
		/// Same rule as speed: HpMaxNum 2 gives 100 + 10 = 110.
		/// </summary>
		public float GetHp()
		{
			return HpMin + HpMaxNum * 5f;
		}
		public int HpChip
		{
			get
			{
				return PlayerPrefs.GetInt("HpChip", 0);
			}
			set
			{
				PlayerPrefs.SetInt("HpChip", value);
			}
		}


		public int ShieldMaxNum
		{
			get
			{
				return PlayerPrefs.GetInt("ShieldUpperLimit", 0);
			}
			set
			{
				PlayerPrefs.SetInt("ShieldUpperLimit", value);
			}
		}
		/// <summary>
		/// Shield starts lower: ShieldMaxNum 4 gives 10 + 20 = 30.
		/// </summary>
		public float GetShield()
		{
			return ShieldMin + ShieldMaxNum * 5f;
		}
		public int ShieldChip
		{
			get
			{
				return PlayerPrefs.GetInt("ShieldChip", 0);
			}
			set
			{
				PlayerPrefs.SetInt("ShieldChip", value);
			}
		}




        /// <summary>
        /// A negative stored value reads back as 0, but the setter stores whatever it is given and
        /// does not call Save. SkinChip and DiamondNum follow the same pattern.
        /// </summary>
        public int MapChip
        {
            get
            {
                int value = PlayerPrefs.GetInt("MapChip", 0);
                if (value < 0)
                {
                    value = 0;
                }
                return value;
            }
            set
            {
                PlayerPrefs.SetInt("MapChip", value);
            }
        }



        public int SkinChip
        {
            get
            {
                int value = PlayerPrefs.GetInt("SkinChip", 0);
                if (value < 0)
                {
                    value = 0;
                }
                return value;
            }
            set
            {
                PlayerPrefs.SetInt("SkinChip", value);
            }
        }

        public int DiamondNum
        {
            get
            {
                int value = PlayerPrefs.GetInt("DiamondNum", 0);
                if (value < 0)
                {
                    value = 0;
                }
                return value;
            }
            set
            {
                PlayerPrefs.SetInt("DiamondNum", value);
            }
        }
        public int IsFirstBox
        {
            get
            {
                int value = PlayerPrefs.GetInt("IsFirstBox", 0);
                
                return value;
            }
            set
            {
                PlayerPrefs.SetInt("IsFirstBox", value);
            }
        }


		public List<FishData> fishDataList = new List<FishData>();
		public List<LevelData> levelDataList = new List<LevelData>();
		public List<TaskData> taskDataList = new List<TaskData>();

	/// <summary>
	/// GetSpeedMax, GetHp and GetShield add upgrades to these bases. As field initializers, they
	/// are set before the constructor body runs.
	/// </summary>
	public float SpeedMin = 100f;
	public float HpMin = 100f ;
	public float ShieldMin = 10f ;

	private DataMgr()
	{
		InitData();
	}

	private void InitData()
	{
		// Loads the asset at Resources path "Asset/" plus the type's full name. Its three lists
		// are copied element by element into this object's own lists.
		var fishDataAsset = Resources.Load<DataAsset>("Asset/" + typeof(DataAsset).ToString());
		for (int i = 0; i < fishDataAsset.fishDataList.Count; i++)
		{
			fishDataList.Add(fishDataAsset.fishDataList[i]);
		}

		for (int i = 0; i < fishDataAsset.levelDataList.Count; i++)
		{
			levelDataList.Add(fishDataAsset.levelDataList[i]);
		}

		for (int i = 0; i < fishDataAsset.taskDataList.Count; i++)
		{
			taskDataList.Add(fishDataAsset.taskDataList[i]);
		}
	}

	/// <summary>
	/// List.Find returns the first entry whose type matches, or the element type's default when
	/// none matches.
	/// </summary>
	public FishData GetFishDataByType(FishType type)
	{
		return instance.fishDataList.Find(f => f.type == type);
	}

	/// <summary>
	/// 关卡配置表
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public LevelData GetLevelDataById(int id)
	{
		return instance.levelDataList.Find(f => f.ID == id);
	}
	/// <summary>
	/// True only when the stored step is exactly 1. After SetGuide(2), GetGuide returns 2 but
	/// HasGuide reports false.
	/// </summary>
	public bool HasGuide()
    {
		return PlayerPrefs.GetInt("HasGuide", 0) == 1;
    }

	public void SetGuide(int step)
    {
		PlayerPrefs.SetInt("HasGuide", step);
		PlayerPrefs.Save();
    }

	public int GetGuide()
    {
		return PlayerPrefs.GetInt("HasGuide", 0);
	}

	/// <summary>
	/// Each level index has its own key, such as LevelTime3. GetTimeOfLevel returns 3599 for an
	/// index never saved.
	/// </summary>
	public void SetTimeOfLevel(int index,float time)
    {
		PlayerPrefs.SetFloat("LevelTime"+index, time);
		PlayerPrefs.Save();
	}

	public float GetTimeOfLevel(int index)
    {
		return PlayerPrefs.GetFloat("LevelTime" + index,3599);
    }

	public int CoinNum
	{
		get
		{
			return PlayerPrefs.GetInt("CoinNum", 0);
		}
		set
		{
			// A negative total is clamped to 0 before anything is recorded or stored.
			if (value < 0)
			{
				value = 0;
			}
			// The getter still reads the total saved before this write. Setting 150 over a stored
			// 100 therefore records (100, 150).
			SetCoinAniData(DataMgr.Instance.CoinNum, value);
			// Listeners run before the new total is stored, so reading CoinNum inside a handler
			// gives the previous value. CoinShow uses the recorded pair instead.
			if (DataMgr.coinEvent != null)
			{
				DataMgr.coinEvent();
			}

			PlayerPrefs.SetInt("CoinNum", value);
			PlayerPrefs.Save();
		}
	}



	private void SetCoinAniData(int oldData, int newData)
	{
		oldValueCoin = oldData;
		newValueCoin = newData;
	}
	public int[] CheckHasCoinAni()
	{
		return new int[] { oldValueCoin, newValueCoin };
	}

	/// <summary>
	/// Zeroing both values marks the change as consumed, so a later CheckHasCoinAni returns equal
	/// values.
	/// </summary>
	public void PlayCoinAni()
	{
		oldValueCoin = 0;
		newValueCoin = 0;
	}


	/// <summary>
	/// Collects skins 1 to 5 that are still locked. Skin 0 counts as unlocked and is never listed.
	/// </summary>
	public List<int> UnlockSkin()
	{
		List<int> result = new List<int>();
		for (int i = 1; i < 6; i++)
		{
			if (!IsSkinUnlock(i))
			{
				result.Add(i);
			}
		}
		return result;
	}
	/// <summary>
	/// Index 0 is always unlocked without a stored key; any other index needs its UnlockSkin_ key
	/// set to 1. IsWaterUnlock follows the same rule with UnlockWaterSkin_ keys.
	/// </summary>
	public bool IsSkinUnlock(int index)
	{
		if (index == 0)
		{
			return true;
		}
		return PlayerPrefs.GetInt("UnlockSkin_" + index, 0) == 1;
	}
	public void UnlockSkin(int index)
	{
		PlayerPrefs.SetInt("UnlockSkin_" + index, 1);
		PlayerPrefs.Save();
	}

	public void UnlockWater(int index)
    {
		PlayerPrefs.SetInt("UnlockWaterSkin_" + index, 1);
		PlayerPrefs.Save();
	}
	public bool IsWaterUnlock(int index)
    {
		if (index == 0)
		{
			return true;
		}
		return PlayerPrefs.GetInt("UnlockWaterSkin_" + index, 0) == 1;
	}

	

	public int CurSkinIndex
	{
		get
		{
			return PlayerPrefs.GetInt("CurSkinIndex", 0);
		}
		set
		{
			PlayerPrefs.SetInt("CurSkinIndex", value);
			PlayerPrefs.Save();
		}
	}



	public int SkinViewSkinIndex
	{
		get
		{
			return PlayerPrefs.GetInt("viewSkinIndex", 0);
		}
		set
		{
			PlayerPrefs.SetInt("viewSkinIndex", value);
			PlayerPrefs.Save();
		}
	}
	public int WaterSkinViewSkinIndex
	{
		get
		{
			return PlayerPrefs.GetInt("WaterviewSkinIndex", 0);
		}
		set
		{
			PlayerPrefs.SetInt("WaterviewSkinIndex", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Energy reads as MaxEnergy (30) until a value is first stored. Its setter neither clamps nor
	/// calls Save.
	/// </summary>
	public int MaxEnergy => 30;

	public int Energy
	{
		get
		{
			return PlayerPrefs.GetInt("Energy", MaxEnergy);
		}
		set
		{
			Debug.Log("体力变化");
			PlayerPrefs.SetInt("Energy", value);
		}
	}
}
