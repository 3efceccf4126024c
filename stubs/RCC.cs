// Stand-in for the car-controller asset (RCC): the camera that follows the player car, the car
// controller and the shared settings, with only the fields the game sets and reads.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float height, distance;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public int direction = 1;
    public float speed;
}

public class RCC_Settings
{
    public static RCC_Settings Instance = new RCC_Settings();
    public bool useAccelerometerForSteering, useSteeringWheelForSteering;
}
