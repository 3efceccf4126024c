/*
 * Takes three lives through the game manager on each new collision with anything not tagged Player
 * or Goods.
 */
using UnityEngine;

public class GoodsElement : MonoBehaviour {
  GameSimulationManager gameManager;
  PickupVehicle pickupVeh;

  private void Awake()
  {
    GameObject gameController = GameObject.FindGameObjectWithTag("SimulM");
    gameManager = gameController.GetComponent<GameSimulationManager>();
  }
  
  private void OnCollisionEnter(Collision col)
  {
    if (!col.transform.CompareTag("Player") && !col.transform.CompareTag("Goods")) {
      gameManager.DeductLife(3);
    }
  }
}
