/*
 * Shows the marker object a whenever DataMgr reports at least one skin chip, and rechecks this
 * every frame.
 */
using UnityEngine;

public class SkinChipTip : MonoBehaviour
{

    public GameObject a;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (DataMgr.Instance.SkinChip>0)
        {
            a.SetActive(true);
        }
        else
        {
            a.SetActive(false);
        }
    }
}
