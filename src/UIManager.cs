/*
 * Hands out the UI panels. A panel's prefab is loaded from Resources (named after its PanelType)
 * the first time it is asked for, or again after its object was destroyed, under the scene's Canvas.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager
{
    private static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    private Dictionary<PanelType, BasePanel> panels = new Dictionary<PanelType, BasePanel>();

    public BasePanel GetPanel(PanelType type)
    {
        BasePanel panel;
        // Unity's null check: a panel destroyed with its scene is loaded again.
        if (panels.TryGetValue(type, out panel) && panel != null)
        {
            return panel;
        }

        GameObject prefab = Resources.Load<GameObject>(type.ToString());
        GameObject go = Object.Instantiate(prefab, GameObject.Find("Canvas").transform, false);
        panel = go.GetComponent<BasePanel>();
        panels[type] = panel;
        return panel;
    }

    public void TaskViewEnter()
    {
        GetPanel(PanelType.TaskView).OnEnter();
    }
}
