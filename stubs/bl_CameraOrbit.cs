// Stand-in for the orbit-camera asset's camera script: the distance and its clamp the garage sets.
using UnityEngine;

public class bl_CameraOrbit : MonoBehaviour
{
    public float Distance;
    public Vector2 DistanceClamp;
}
