/*
 * A pickup chest: when a collider tagged Player enters its trigger, it plays its open animation,
 * shows a toast, logs an analytics event and grants one random box gift.
 */
using UnityEngine;

public class Propopen : MonoBehaviour
{
    public Animator Ani;
    private void OnEnable()
    {
        // Turns the collider back on each time the object becomes active, since a pickup turns it
        // off.
        this.transform.GetComponent<Collider2D>().enabled = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
        // Deactivates and then destroys the chest, so it cannot be reused after closing.
        Destroy(this.gameObject);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Level._instance.IsProp = false;
            Ani.SetBool("Open",true);
            HintMgr.Instance.ShowToast("获得宝箱");
            TGAnalyzeEventHelp.AnalyzeEvent("box_task");
            // The int overload of Range excludes its upper bound, so gift is 1, 2 or 3, picking
            // blood, Shield or Faster with equal odds.
            int gift = UnityEngine.Random.Range(1, 4);
            // Disabled before the gift is granted, so further trigger contacts during the open
            // animation give nothing more.
            this.transform.GetComponent<Collider2D>().enabled = false;
            switch (gift)
            {
                case 1:
                    GiftManager._Instance.AddBoxGift((int)E_BoxGift.blood);
                    break;
                case 2:
                    GiftManager._Instance.AddBoxGift((int)E_BoxGift.Shield);
                    break;
                case 3:
                    GiftManager._Instance.AddBoxGift((int)E_BoxGift.Faster);
                    break;
            }
        }
    }
}
