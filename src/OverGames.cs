using UnityEngine;

public class OverGames : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Truck_r1;
    public GameObject Truck_r2;
    void Start()
    {
        
    }


    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider col)
    {

     // Water swaps Truck_r1 for Truck_r2, then loses the level with argument 0.
     if(col.gameObject.CompareTag("water"))
      {
          Truck_r1.SetActive(false);
          Truck_r2.SetActive(true);
          GameManager.Instance.GameLoose(0);
      }
    }


}
