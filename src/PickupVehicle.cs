/*
 * Handles what the player's vehicle does on contact. Entering a Destination drops passengers bound
 * there, or delivers goods whose destination matches the zone. Water costs three lives. Any other
 * non-goods collision costs one, and further collisions are ignored for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickupVehicle : MonoBehaviour
{
  DestinationZone destiZone;
  PassengerManager passengerManager;
  public Text textInfo;
  public GameObject pickupCam;
  GameSimulationManager gameManager;  
  bool isColliding = false;
  GameObject sfxObj;
  private MyVehicleProp myVehProp;
	
	private PickupGoods goods;

  void Start () {
    passengerManager = GameObject.FindGameObjectWithTag("AutoM").GetComponent<PassengerManager>();
    gameManager = GameObject.FindGameObjectWithTag("SimulM").GetComponent<GameSimulationManager>();
    myVehProp = GetComponent<MyVehicleProp>();
    sfxObj = GameObject.FindGameObjectWithTag ("sfx");
  }

  private bool IsPassengerVehicle()
  {
    if (myVehProp.vehicleType == MyVehicleProp.VehicleType.Auto 
        || myVehProp.vehicleType == MyVehicleProp.VehicleType.Taxi
        || myVehProp.vehicleType == MyVehicleProp.VehicleType.Bus) {
      return true;
    }

    return false;
  }

  private void OnTriggerEnter(Collider col)
  {
    if (col.CompareTag("Destination")) {
      destiZone = col.gameObject.GetComponent<DestinationZone>();
        // Auto, Taxi and Bus always take the passenger branch, so only a Truck can deliver goods.
        if (IsPassengerVehicle()) {
          StartCoroutine(DropPassenger());
        }
        else if (gameManager.GetCurrentVehicleProp().isLoadedWithGoods 
                 && goods.destinationName == destiZone.destiName)
        {
          StartCoroutine(DeliverGoods(destiZone.GetUnloadPoint()));
        }
    }
    if (col.CompareTag("Water")) {
      // Play crash sound
      if (sfxObj) {
        SFXManager.instance.PlayCrashSound ();
      }
      gameManager.DeductLife(3);
    }    
  }

  IEnumerator DropPassenger()
  {
    GameObject[] passengers = passengerManager.passengers;
    
    float waitTime = 0f;
    int passengerCount = passengerManager.GetPassengerCount();
    // With one passenger there is no pause. Otherwise every one of the three slots is followed by
    // a 2-second wait, even empty ones, so two passengers take 6 seconds.
    if (passengerCount == 1) { waitTime = 0f; }
    else { waitTime = 2f; }
    for (int i = 0; i < PassengerManager.maxPassengers; i++) {
      if (passengers[i] != null &&
          passengers[i].GetComponent<VehPassenger>().myDestination == destiZone.destiName) {
        passengers[i].GetComponent<VehPassenger>().GetDown(destiZone.destiName);
      }
      
      yield return new WaitForSeconds(waitTime);
    }   
  }

  public void SetPickedGoods(PickupGoods goods)
  {
    this.goods = goods;
  }
  
  IEnumerator DeliverGoods(Transform UnloadPoint)
  {
    // The flag is cleared before the wait, so entering the zone again within that half second
    // cannot deliver twice.
    gameManager.GetCurrentVehicleProp().isLoadedWithGoods = false;
    gameManager.IncrementGoodsDeliveredCount();
    yield return new WaitForSeconds(0.5f);
    
    goods.UnLoadGoods(UnloadPoint);
  }  
  
  private void OnCollisionEnter(Collision col)
  {
    if (col.transform.CompareTag("Goods")) {
      return;
    }
    
    // isColliding stays set until DelayAndAllow clears it 2 seconds later, so a crash with several
    // contacts costs one life.
    if (!isColliding) {
      isColliding = true;
      gameManager.DeductLife(1);
      StartCoroutine(DelayAndAllow());
    }
  }

  IEnumerator DelayAndAllow()
  {
    yield return new WaitForSeconds(2f);
    isColliding = false;
  }
}
