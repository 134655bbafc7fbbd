/*
 * Lets a crane pick up a tagged Item and set it down at a park zone through two UI buttons.
 * Triggers record the item and the zone and enable the buttons; Pick parents the item to the
 * crane, and Drop unparents it and sets dropping, so Update eases it toward pos[index] until
 * Landed runs within 0.5 units. Landed then advances index and shows the next item in sack. A
 * water contact reports a loss and swaps Crane for Crane_2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickDrop : MonoBehaviour
{
    // Start is called before the first frame update
    private Collider item;
    private Collider parkZone;

    /// <summary>
    /// True from entering an Item trigger until a successful Pick; Drop needs it false.
    /// </summary>
    private bool canPick;

    private bool dropping;

    private bool dropPending;

    public  Button btn_pic;
    public Button btn_drop;

    public GameObject part;

    public GameObject Crane;
    public GameObject Crane_2;

    public GameObject sack;
    
    public List<Transform> pos;
    private int index;
    
    void Start()
    {
       for(int i = 0; i < part.transform.childCount; i++)
       {
           pos.Add(part.transform.GetChild(i));
       }

       // Only child 0 of sack stays active at start; the others are shown one at a time by Landed.
       for(int i = 0; i + 1 < sack.transform.childCount;i++)
       {
           sack.transform.GetChild(i + 1).gameObject.SetActive(false);
       }
    }
 

   

    // Update is called once per frame
    void Update()
    {
      if(dropping)
      {
           // Lerp by Time.deltaTime moves a share of the remaining gap each frame, about 1/60 of
           // it at 60 fps, so the item slows as it nears the slot.
           item.transform.position = Vector3.Lerp(item.transform.position,pos[index].position,Time.deltaTime);
           item.transform.rotation = Quaternion.identity;
           btn_drop.interactable = false;
          // Each drop uses the next slot in pos, so part needs at least as many children as there
          // are drops.
          if(Vector3.Distance(item.transform.position,pos[index].position) <= 0.50f)
          {
                Landed();
          }
      }
       
    }
    void Landed()
    {
        // dropPending makes Landed() act once per drop, although Update keeps calling it.
        if(dropPending)
        {
            index = index + 1;
            GameManager.Instance.TaskComplete();
            // The picked item has left sack, so child 0, if any is left, is the next one.
            if(sack.transform.childCount > 0)
            {
                sack.transform.GetChild(0).gameObject.SetActive(true);
            }
            dropPending = false;
            dropping = false;
        }
    }
    public void Pick()
    {
        if(canPick)
        {
            print("Done Check");
            btn_pic.interactable = false;
            btn_drop.interactable = false;
            item.transform.parent = transform;
            item.transform.GetChild(0).gameObject.SetActive(false);
            // With its tag removed, this item no longer matches the Item check in OnTriggerEnter.
            item.tag = "Untagged";
            item.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            GameManager.Instance.TaskComplete();
            canPick = false;
        }
        
    }

    public void Drop()
    {
       // Acts only while the crane carries the item it picked; parkZone is set by the park trigger.
       if(!canPick && item != null && item.transform.parent == transform)
       {
           item.transform.parent = null;
           btn_pic.interactable = false;
           parkZone.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
           item.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
           dropping = true;
           dropPending = true;
       }
    }
     private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Item"))
        {
            item = col;
            btn_pic.interactable = true;
            canPick = true;
        }

        if(col.gameObject.CompareTag("park"))
        {
           btn_drop.interactable = true;
           parkZone = col;
        }

        if(col.gameObject.CompareTag("water"))
        {
            GameManager.Instance.GameLoose(0);
        }

          if(col.gameObject.CompareTag("water"))
        {
            Crane.SetActive(false);
            Crane_2.SetActive(true);
        }
    }

    private void OnTriggerExit()
    {
       btn_pic.interactable = false;
       btn_drop.interactable = false;
    }
    
}
