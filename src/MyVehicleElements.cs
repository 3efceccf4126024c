/*
 * Inspector references to a vehicle's goods container and arrow objects, plus an arrow offset.
 */
using UnityEngine;

public class MyVehicleElements : MonoBehaviour {
  public GameObject ContainerGoods;
  public GameObject ArrowPointer;
  public GameObject ArrowHolder;
  public float arrowFrontPos = 15f;
  
}
