/*
 * At scene start, activates the object tied to the current level: Crane for 2, Truck for 3,
 * Cement_emiter for 4, Truck_2 for 5, Buldozer for 6, and Maker for both 7 and 8; any other level
 * activates nothing.
 */
using UnityEngine;

public class Cra_Truck : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Crane;
    public GameObject Truck;
    public GameObject Truck_2;
    public GameObject Buldozer;
    public GameObject Maker;
    public GameObject Cement_emiter;
    void Start()
    {
        // The checks are separate ifs, but a single level value can match only one of them.
        if(GameManager.Instance.CurrentLevel == 2)
        {
            Crane.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 3)
        {
            Truck.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 4)
        {
            Cement_emiter.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 5)
        {
            Truck_2.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 6)
        {
            Buldozer.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 7)
        {
            Maker.SetActive(true);
        }

         if(GameManager.Instance.CurrentLevel == 8)
        {
            Maker.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
