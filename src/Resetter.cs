/*
 * Moves crane parts every frame from five sliders: above 0.5 a part eases toward one target pose,
 * below 0.5 toward the other, and exactly 0.5 leaves it where it is. Rotations use Slerp and
 * positions Lerp, each with Time.deltaTime scaled per part, so parts slow as they near their
 * targets. Reset puts the Slider on this same object back to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class Resetter : MonoBehaviour
{
    // Start is called before the first frame update
    public Slider arm_sliding;
    public Slider s;
    public Slider s_1;
    public Slider s_2;
    public Slider s_3;
    public GameObject Truck;
    public GameObject Crane;
    public GameObject hook;
    public GameObject rotater;
    public GameObject arm;
    public GameObject pil;
    public Transform to,from,too,frooom;
    public GameObject based;
    public GameObject door;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ArmMovement();
        ArmMovement_2();
        ArmMovement_3();
        ArmMovement_4();
        ArmMovement_5();
        
    }
    public void Reset()
    {
        // Needs a Slider component on this object; 0.5 is the value that none of the ArmMovement
        // checks react to.
        gameObject.GetComponent<Slider>().value = 0.5f;
    }
    public void ArmMovement()
    {
        if(arm_sliding.value > 0.5)
        {
            based.transform.localRotation = Quaternion.Slerp(based.transform.localRotation, Quaternion.Euler(0,0,0),Time.deltaTime);
            // Child 2 of Truck follows based, but below 0.5 it turns toward -145° instead of -30°
            // and at 2.5 times the rate.
            Truck.transform.GetChild(2).localRotation = Quaternion.Slerp(Truck.transform.GetChild(2).localRotation,Quaternion.Euler(0,0,0), Time.deltaTime);
        }

        if(arm_sliding.value < 0.5)
        {
            
           based.transform.localRotation = Quaternion.Slerp(based.transform.localRotation, Quaternion.Euler(-30, 0, 0), Time.deltaTime);
            Truck.transform.GetChild(2).localRotation = Quaternion.Slerp(Truck.transform.GetChild(2).localRotation, Quaternion.Euler(-145, 0, 0), Time.deltaTime * 2.5f);                     
        }

    }
    public void ArmMovement_2(){
        if(s.value > 0.5)
        {
          // The 0.2 factor makes the arm about five times slower than based; at 60 fps each frame
          // covers roughly 0.33% of the remaining angle.
          arm.transform.localRotation = Quaternion.Slerp(arm.transform.localRotation,Quaternion.Euler(-40,0,0),Time.deltaTime * 0.2f);
        }
        if(s.value < 0.5)
        {
            arm.transform.localRotation = Quaternion.Slerp(arm.transform.localRotation,Quaternion.Euler(-1,0,0),Time.deltaTime * 0.2f);
        }
    }

     public void ArmMovement_3()
    {
        if(s_1.value > 0.5)
        {
          pil.transform.localPosition = Vector3.Lerp(pil.transform.localPosition,to.localPosition,Time.deltaTime * 0.2f);
                     
          
        }
        if(s_1.value < 0.5)
        {
             pil.transform.localPosition = Vector3.Lerp(pil.transform.localPosition,from.localPosition,Time.deltaTime * 0.2f);
           
        }
    }
    public void ArmMovement_4()
    {
        if(s_2.value > 0.5)
        {
            // rotater uses world rotation, unlike the local rotations above, so its ±45° yaw
            // targets ignore how its parent is turned.
            rotater.transform.rotation = Quaternion.Slerp(rotater.transform.rotation,Quaternion.Euler(0,45,0),Time.deltaTime * 0.2f);
        }
        if(s_2.value < 0.5)
        {
            rotater.transform.rotation = Quaternion.Slerp(rotater.transform.rotation,Quaternion.Euler(0,-45,0),Time.deltaTime * 0.2f);
        }
    }

     public void ArmMovement_5()
    {
        if(s_3.value > 0.5)
        {
          // hook eases between the world positions of too and frooom, while to and from set only
          // pil's local position.
          hook.transform.position = Vector3.Lerp(hook.transform.position,too.position,Time.deltaTime);
                     
          
        }
        if(s_3.value < 0.5)
        {
             hook.transform.position = Vector3.Lerp(hook.transform.position,frooom.position,Time.deltaTime);
           
        }
    }
}
