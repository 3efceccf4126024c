/*
 * Moves a set of goods rigidbodies onto and off the current vehicle. The goods stay kinematic
 * until loading ends. LoadGoods freezes the vehicle, registers with its PickupVehicle, parents the
 * goods to GoodsHolder, and two seconds later releases both to physics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickupGoods : MonoBehaviour {
  public Rigidbody[] goods;
  GameSimulationManager gameManager;
  PickupVehicle pickupVeh;
	public DestinationZone.DestinationName destinationName;

  float stayTime = 0f;
  public float truckWidth;

  private void Awake()
  {
    GameObject gameController = GameObject.FindGameObjectWithTag("SimulM");
    gameManager = gameController.GetComponent<GameSimulationManager>();
  }

  void Start () {
    EnableKinematic(true);
	}

  public void EnableKinematic(bool enable)
  {
    for (int i = 0; i < goods.Length; i++) {
      goods[i].isKinematic = enable;
    }
  }

  private bool IsGoodsVehicle()
  {
    if (gameManager.GetCurrentVehicleProp().vehicleType == MyVehicleProp.VehicleType.Truck
        && !gameManager.GetCurrentVehicleProp().isLoadedWithGoods) {
      return true;
    }

    return false;
  }

  public void LoadGoods()
  {
    StartCoroutine(LoadGoodsToVehicle());
  }
  
  IEnumerator LoadGoodsToVehicle()
  {
    // The vehicle stays kinematic for the whole two seconds, so it cannot move while the goods are
    // snapped onto the holder.
    gameManager.GetCurrentVehicleProp().GetComponent<Rigidbody>().isKinematic = true;
    pickupVeh = gameManager.GetCurrentVehicleProp().GetComponent<PickupVehicle>();
    yield return new WaitForSeconds(0.5f);
    
    Transform GoodsHolder = gameManager.GetCurrentVehicleProp().GoodsHolder;
    // Registering here gives PickupVehicle the goods it later unloads and whose destination it
    // checks.
    pickupVeh.SetPickedGoods(this);
    transform.parent = GoodsHolder;
    transform.position = GoodsHolder.position;
    transform.rotation = GoodsHolder.rotation;
    yield return new WaitForSeconds(1.5f);
    
    gameManager.GetCurrentVehicleProp().GetComponent<Rigidbody>().isKinematic = false;
    // Goods become dynamic only once they sit on the holder.
    EnableKinematic(false);
  }
  
  public void UnLoadGoods(Transform unloadPoint)
  {
    // Unloading does the reverse in a single frame: the goods are unparented and placed at the
    // unload point.
    gameManager.GetCurrentVehicleProp().GetComponent<Rigidbody>().isKinematic = true;
    
    EnableKinematic(true);

    transform.parent = null;
    transform.position = unloadPoint.position;
    transform.rotation = unloadPoint.rotation;

    gameManager.GetCurrentVehicleProp().GetComponent<Rigidbody>().isKinematic = false;
  }
}
