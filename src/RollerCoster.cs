/*
 * Reveals a container's child tiles one by one as this vehicle enters tagged triggers and reports
 * each step to the game manager. Start hides every tile, "park" triggers show the next tile,
 * "last" shows one more and freezes the car, and "water" swaps the roller objects and reports a
 * loss.
 */
using UnityEngine;

public class RollerCoster : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject tiles;
    /// <summary>
    /// Index of the next tile to show, starting at 0; GetChild throws once it reaches childCount.
    /// </summary>
    private int index;
    public GameObject roller;
    public GameObject roller_2;
    void Start()
    {
        for (int i = 0; i < tiles.transform.childCount; i++)
        {
            tiles.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("park"))
        {
            Debug.Log("Rollar");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            tiles.transform.GetChild(index).gameObject.SetActive(true);
            index++;
            // Disabling the trigger keeps the same collider from counting twice.
            col.enabled = false;
            GameManager.Instance.TaskComplete();
        }
        if (col.gameObject.CompareTag("last"))
        {
            Debug.Log("Rollar");
            col.gameObject.GetComponent<bl_MiniMapItem>().HideItem();
            // The index is not advanced here, so this shows the tile following the last "park"
            // trigger.
            tiles.transform.GetChild(index).gameObject.SetActive(true);
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            col.enabled = false;
            GameManager.Instance.TaskComplete();
        }
        if (col.gameObject.CompareTag("water"))
        {
            roller.SetActive(false);
            roller_2.SetActive(true);
            GameManager.Instance.GameLoose(0);
        }
    }
}
