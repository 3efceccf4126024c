/*
 * Loads goods onto a truck that waits in this trigger. OnTriggerStay adds up the player's time
 * inside and OnTriggerExit resets it, while Update checks distance every frame. An empty truck
 * within 4 units after more than 3 seconds gets loaded, and the parent object is destroyed a
 * second later.
 */
using UnityEngine;

public class ParkingArea : MonoBehaviour {
  GameSimulationManager gameManager;
  float stayTime = 0f;
  public PickupGoods Goods;
  private GameObject player;

  void Start () {
    GameObject gameController = GameObject.FindGameObjectWithTag("SimulM");
    gameManager = gameController.GetComponent<GameSimulationManager>();
    Invoke("FindPlayer", 1f);
  }

  void FindPlayer()
  {
    player = GameObject.FindGameObjectWithTag("Player");
  }

  private bool IsGoodsVehicle()
  {
    if (gameManager.GetCurrentVehicleProp().vehicleType == MyVehicleProp.VehicleType.Truck
        && !gameManager.GetCurrentVehicleProp().isLoadedWithGoods) {
      return true;
    }

    return false;
  }

  void Update () {
    if (player && Vector3.Distance(transform.position, player.transform.position) < 4f) {    
      if (IsGoodsVehicle() && !gameManager.GetCurrentVehicleProp().isLoadedWithGoods && stayTime > 3f) {
        // Setting the flag before Destroy stops the condition from passing again during the
        // one-second delay.
        gameManager.GetCurrentVehicleProp().isLoadedWithGoods = true;
        gameManager.IncrementGoodsLoadedCount();
        Goods.LoadGoods();
        Destroy(transform.parent.gameObject, 1f);
      }
      else {
        Debug.Log("Run Away!!!");
      }
    }
  }

  private void OnTriggerStay(Collider col)
  {
    if (col.CompareTag("Player")) {
      // Time adds up only while the Player is inside.
      stayTime += Time.deltaTime;    
    }  
  }

  private void OnTriggerExit(Collider col)
  {
    if (col.CompareTag("Player")) {
      stayTime = 0f;
    }
  }
}
