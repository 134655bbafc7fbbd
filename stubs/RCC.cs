// Stand-in for the Realistic Car Controller asset: the fields that the game's scripts set.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class RCC_Camera : MonoBehaviour
{
    public float TPSDistance = 6;
}
