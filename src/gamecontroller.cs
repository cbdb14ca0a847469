/*
 * A scene-level controller that opens the start panel on Start and keeps two timed boosts in
 * PlayerPrefs. Each boost stores an end moment as DateTime ticks under its own key. Adding time
 * starts from now when no end exists or the end has passed; otherwise it extends the end. The
 * matching property reports whether that end is still ahead of the local clock. It also registers
 * a repeating forced garbage collection.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;

public class gamecontroller : MonoBehaviour
{
	public string lastTime;

	private static gamecontroller Instance;

	public bool Daily;
	public int Daily1;


	/// <summary>
	/// Searches the scene only while the private Instance is null.
	/// </summary>
	public static gamecontroller _Instance
	{
		get
		{
			if (Instance == null)
			{
				Instance = FindObjectOfType<gamecontroller>();
			}
			return Instance;
		}
	}

	// Use this for initialization
	void Start()
	{
		OfflineEnergyAdd();
		UIManager.Instance.GetPanel(PanelType.StartView).OnEnter();

		// Registers a repeating timer named GCCollect with an interval argument of 1; each tick
		// forces a full System.GC.Collect.
		TimerManager.AddTimerRepeat("GCCollect", 1, args =>
		{
			System.GC.Collect();
		});
	}

	void CollectGarbage()
    {
		System.GC.Collect();
	}

	void Update()
	{
	}

	public void AddEnergyTime()
	{
		Debug.Log("增加无线体力时长");
		string str = PlayerPrefs.GetString("EnergyTime");
		if (string.IsNullOrEmpty(str))
		{
			//首次
			PlayerPrefs.SetString("EnergyTime", DateTime.Now.AddSeconds(1800).Ticks.ToString());
		}
		else
		{
			long value = UtilTools.LongParse(str);
	
			DateTime dt1 = new DateTime(value);
			// With 600 seconds left, the end moves to 2400 seconds from now. An end already past
			// restarts at now + 1800 instead of being extended.
			if ((dt1 - DateTime.Now).TotalSeconds < 0)
			{
				dt1 = DateTime.Now.AddSeconds(1800);
			}
			else
			{
				dt1 = dt1.AddSeconds(1800);
			}
			PlayerPrefs.SetString("EnergyTime", dt1.Ticks.ToString());
		}
	}

	public bool IsEneryInfinity
	{
		get
		{
			string text = PlayerPrefs.GetString("EnergyTime");
			if (string.IsNullOrEmpty(text))
			{
				//首次
				return false;
			}
			else
			{
				long value = UtilTools.LongParse(text);
				DateTime dt1 = new DateTime(value);
				// Reaching the end exactly counts as expired.
				if ((dt1 - DateTime.Now).TotalSeconds <= 0)
				{
					return false;
				}

				return true;
			}
		}
	}

	public bool IsAddTiLi
	{
		get
		{
			string text = PlayerPrefs.GetString("TiliTime");
			if (string.IsNullOrEmpty(text))
			{
				//首次
				return false;
			}
			else
			{
				long value = UtilTools.LongParse(text);
				DateTime dt1 = new DateTime(value);
				if ((dt1 - DateTime.Now).TotalSeconds <= 0)
				{
					return false;
				}
				return true;
			}
		}
	}

	/// <summary>
	/// Follows the same extend-or-restart rule as AddEnergyTime, with a length the caller chooses.
	/// The default 300 on an empty key sets the end 5 minutes from now.
	/// </summary>
	public void AddTiliTime(float add = 300)
	{
		Debug.Log("体力添加倒计时" + add);
		string text = PlayerPrefs.GetString("TiliTime");
		if (string.IsNullOrEmpty(text))
		{
			//首次
			PlayerPrefs.SetString("TiliTime", DateTime.Now.AddSeconds(add).Ticks.ToString());
		}
		else
		{
			long value = UtilTools.LongParse(text);
			DateTime dt1 = new DateTime(value);
			if ((dt1 - DateTime.Now).TotalSeconds < 0)
			{
				dt1 = DateTime.Now.AddSeconds(add);
			}
			else
			{
				dt1 = dt1.AddSeconds(add);
			}
			PlayerPrefs.SetString("TiliTime", dt1.Ticks.ToString());
		}
		
	}
	
	public void OfflineLineTime()
	{
		// Stores the current local time as ticks in the lastTime field and under the PlayerPrefs
		// key lastTime.
		lastTime = DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetString("lastTime", lastTime);
	}

	public void OfflineEnergyAdd()
	{
	}
}
