/*
 * Builds a road piece by piece as a vehicle hits tagged zones: park and cons show the child at
 * index of Road or sand and advance index, while last and late show the child at index and then
 * stop the vehicle. Each handled zone is hidden on the minimap, has its collider disabled so it
 * fires once, and completes a task; water swaps roller_1 for rooler_2 and reports a loss.
 */
using UnityEngine;

public class Roadmaker : MonoBehaviour
{
  
    // Start is called before the first frame update
    public GameObject road_Construction;
    /// <summary>
    /// One counter serves both Road and sand, so park and cons contacts advance the same child
    /// position.
    /// </summary>
    private int index;
    public GameObject Roll_maker;
    public GameObject Road;
     public GameObject sand;
     public GameObject roller_1;
     public GameObject rooler_2;
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {
      if(col.gameObject.CompareTag("park"))
      {
          print("Maker");
        col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        Road.transform.GetChild(index).gameObject.SetActive(true);
        index++;
        col.enabled = false;
        GameManager.Instance.TaskComplete();
      }

      if(col.gameObject.CompareTag("last"))
      {
          print("Rollar");
        col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          Road.transform.GetChild(index).gameObject.SetActive(true);
          // last and late leave index unchanged and end the vehicle's movement by turning control
          // off and making it kinematic.
          GetComponent<RCC_CarControllerV3>().canControl = false;
          GetComponent<Rigidbody>().isKinematic = true;
          col.enabled = false;
          GameManager.Instance.TaskComplete();
      }

      if(col.gameObject.CompareTag("cons"))
      {
           print("Maker");
          col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          sand.transform.GetChild(index).gameObject.SetActive(true);
       
          index++;
         col.enabled = false;
         GameManager.Instance.TaskComplete();
      }

      if(col.gameObject.CompareTag("late"))
      {
           print("Rollar");
        col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
          sand.transform.GetChild(index).gameObject.SetActive(true);
          GetComponent<RCC_CarControllerV3>().canControl = false;
          GetComponent<Rigidbody>().isKinematic = true;
          col.enabled = false;
          GameManager.Instance.TaskComplete();
      }
       if(col.gameObject.CompareTag("water"))
        {
            roller_1.SetActive(false);
            rooler_2.SetActive(true);
          GameManager.Instance.GameLoose(0);
      }
    }
}
