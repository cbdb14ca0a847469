/*
 * Shows the current task list. Each task gets an icon, a caught/needed counter and a hidden check
 * mark, matched by index to TaskManager's tasks. The slots are refilled on every enable, then
 * updated by TaskManager.taskEvent until the object is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTask : MonoBehaviour
{
	public Image[] images;
	public Text[] texts;
	public GameObject[] getSprites;//打钩

	private List<TaskData> taskDataTables;

	public static GameTask Instance;
	/// <summary>
	/// Searches the scene only while the static Instance field is still null.
	/// </summary>
	public static GameTask _instance
	{
		get
		{
			if (Instance == null)
			{
				Instance = FindObjectOfType<GameTask>();
			}
			return Instance;
		}
	}

	// Use this for initialization
	void OnEnable()
	{
		InitData();
		TaskManager.taskEvent += GetFish;
	}
	void OnDisable()
	{
		TaskManager.taskEvent -= GetFish;
	}

	public void GameEvent(E_GameState state)
	{
		Debug.Log(state);
	}

	/// <summary>
	/// A call of (i, 3, 5) shows "3/5". Once cur reaches total, the counter hides and the check
	/// mark shows.
	/// </summary>
	private void GetFish(int taskIndex, int cur, int total)
	{
		if (cur < total)
		{
			texts[taskIndex].text = cur + "/" + total;
		}
		else
		{
			texts[taskIndex].gameObject.SetActive(false);
			getSprites[taskIndex].SetActive(true);
		}
	}

	public void InitData()
	{	
		Debug.Log("任务初始化");
		taskDataTables = TaskManager.Instance.GetTask();
		// images, texts and getSprites must each have at least as many entries as the tasks
		// returned.
		for (int i = 0; i < taskDataTables.Count; i++)
		{
			images[i].sprite = taskDataTables[i].iconSprite;
			images[i].SetNativeSize();
			texts[i].text = "0/" + taskDataTables[i].fishNum.ToString();
			texts[i].gameObject.SetActive(true);
			getSprites[i].SetActive(false);
		}
	}
}
