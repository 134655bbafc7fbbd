/*
 * Drives a vehicle's trigger reactions that uncover the sand children in child order. Each park or
 * late contact starts Reveal, which launches a copy of cube from dummy, shows the child at index
 * after 1.5 s, then advances index and destroys the copy a second later. Level 4 also hides
 * sand_orignal at start. A water contact swaps milling for milling_new and reports a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PathMaker : MonoBehaviour
{
    // Start is called before the first frame update
   
    private int index;
    public GameObject sand;
    public GameObject sand_orignal;
    public GameObject milling;
    public GameObject milling_new;
    public GameObject cube;
    public Transform dummy;
    private GameObject obj;
    public GameObject cam;
    void Start()
    {
        if(GameManager.Instance.CurrentLevel == 4)
        {
           sand_orignal.SetActive(false);
        }

        // Every sand child starts hidden. Reveal() shows them one at a time in child order.
        for(int i = 0; i < sand.transform.childCount; i++)
        {
            sand.transform.GetChild(i).gameObject.SetActive(false);
        }
       
    }
    IEnumerator Reveal()
    {
        obj = Instantiate(cube,dummy.transform.position,dummy.transform.rotation);
        obj.GetComponent<Rigidbody>().AddForce(Vector3.forward * 800);
        yield return new WaitForSeconds(1.5f);
         sand.transform.GetChild(index).gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        // index rises only 2.5 s after Reveal starts, so a second Reveal begun less than 1.5 s
        // after the first would show the same child.
        index++;
        Destroy(obj);
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {
      if(col.gameObject.CompareTag("park"))
      {
        col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
         StartCoroutine(Reveal());
        cam.GetComponent<RCC_Camera>().TPSDistance = 40;
        // Disabling the zone collider keeps this park zone from firing again.
        col.enabled = false;
        GameManager.Instance.TaskComplete();
      }

      if(col.gameObject.CompareTag("late"))
      {
         col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
        StartCoroutine(Reveal());
         GetComponent<RCC_CarControllerV3>().canControl = false;
         GetComponent<Rigidbody>().isKinematic = true;
         GameManager.Instance.TaskComplete();
      }
      if(col.gameObject.CompareTag("water"))
      {
          milling.SetActive(false);
          milling_new.SetActive(true);
          GameManager.Instance.GameLoose(0);
      }
    }
}
