/*
 * Reacts to tagged trigger zones during truck tasks. An Item contact sets a flag that Update turns
 * into the Unload coroutine, which moves each child of sack_2 onto the matching slot collected
 * from sacks at Start. A park contact stops the truck and snaps it into place, a water contact
 * swaps truck objects and reports a loss, late starts a faded cement-loading sequence, and cem
 * halts the final truck. Each finished step calls GameManager.Instance.TaskComplete().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
    // Start is called before the first frame update
    public List<Transform> pos;
    public GameObject sacks;
    public GameObject sack_2;
    /// <summary>
    /// Set by an Item trigger and cleared by Update right after it starts Unload, so each contact
    /// starts one unload.
    /// </summary>
    private bool unloadPending;
    public GameObject cam;
    public GameObject slide;
    public GameObject Truck;
    public GameObject Truck_1;
    public GameObject Trcuk_new;
    public GameObject Truck_final;
    public GameObject cement;
    private Collider lateZone;
    void Start()
    {
        for(int i = 0; i < sacks.transform.childCount; i++)
        {
            // pos is filled in child order, so pos[i] is the slot for child i of sack_2 in Unload;
            // sack_2 needs no more children than sacks has, or pos[i] is out of range.
            pos.Add(sacks.transform.GetChild(i));
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if(unloadPending)
        {
            StartCoroutine(Unload());
            unloadPending = false;
        }
    }
    IEnumerator Unload()
    {
      
        yield return new WaitForSeconds(1);
        for(int i = 0; i < sack_2.transform.childCount; i++)
        {
            // After the first 1 s wait and 0.5 s per sack, three sacks land at 1.5, 2 and 2.5 s,
            // and the task completes 1.8 s after the last one.
            yield return new WaitForSeconds(0.5f);
            sack_2.transform.GetChild(i).position = pos[i].position;
            sack_2.transform.GetChild(i).rotation = Quaternion.identity;
        }
        yield return new WaitForSeconds(1.8f);
        GameManager.Instance.TaskComplete();
    }
    private void OnTriggerEnter(Collider col)
    {
      if(col.gameObject.CompareTag("Item"))
      {
          print("Congratulations");
          unloadPending = true;
          
      }

      if(col.gameObject.CompareTag("park"))
      {
           slide.SetActive(true);
           col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          Truck.GetComponent<RCC_CarControllerV3>().canControl = false;
          cam.GetComponent<RCC_Camera>().TPSDistance = 28;
          Truck.GetComponent<Rigidbody>().isKinematic = true;
          // The truck is made kinematic just before this, so the set position and 360° yaw hold it
          // still on the parking spot.
          Truck.transform.position = new Vector3(251,Truck.transform.position.y,211);
          Truck.transform.rotation = Quaternion.Euler(Truck.transform.eulerAngles.x,360,Truck.transform.eulerAngles.z);
          GameManager.Instance.TaskComplete();
      }

      if(col.gameObject.CompareTag("water"))
      {
          Truck_1.SetActive(false);
          Trcuk_new.SetActive(true);
          GameManager.Instance.GameLoose(0);
      }
      // StartCoroutine runs LoadCement() only up to its first yield, so control comes back on in
      // this same frame. The truck stops only when LoadCement() makes it kinematic.
      if(col.gameObject.CompareTag("late"))
      {
          // Kept so LoadCement() can hide this zone later.
          lateZone = col;
          col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
           Truck_final.GetComponent<RCC_CarControllerV3>().canControl = false;
          StartCoroutine(LoadCement());
          Truck_final.GetComponent<RCC_CarControllerV3>().canControl = true;
      }

      if(col.gameObject.CompareTag("cem"))
      {
          col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          Truck_final.GetComponent<RCC_CarControllerV3>().canControl = false;
          Truck_final.GetComponent<Rigidbody>().isKinematic = true;
          GameManager.Instance.TaskComplete();
      }
    }
    IEnumerator LoadCement()
    {
         yield return new WaitForSeconds(0.5f);
         Fader.Instance.FadeIn(1); //Cam fade
         yield return new WaitForSeconds(0.5f);
         lateZone.gameObject.SetActive(false);
         Truck_final.GetComponent<Rigidbody>().isKinematic = true;
          yield return new WaitForSeconds(2);
          cement.SetActive(true);
          Fader.Instance.FadeOut(1); //Cam fade
          GameManager.Instance.TaskComplete();
          Truck_final.transform.rotation = Quaternion.Euler(Truck_final.transform.eulerAngles.x,180,Truck_final.transform.eulerAngles.z);
           Truck_final.GetComponent<Rigidbody>().isKinematic = false;
          
    }
}
