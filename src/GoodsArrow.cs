/*
 * Keeps an arrow turned toward the Player-tagged vehicle. The game manager is looked up in Start,
 * but the vehicle is only found one second later, so until then Update does nothing.
 */
using UnityEngine;

public class GoodsArrow : MonoBehaviour {
  private GameSimulationManager gameManager;
  public GameObject Arrow;
  public GameObject Vehicle;
  public int Height = 5;

  void Start () {
    GameObject gameController = GameObject.FindGameObjectWithTag("SimulM");
    gameManager = gameController.GetComponent<GameSimulationManager>();
    // TakeGoods polls once a second. After the first check that finds the vehicle loaded, the
    // repeat is cancelled, so the arrow's parent moves above the destination only once, Height
    // units up.
    InvokeRepeating("TakeGoods", 1f, 1f);
    Invoke("FindVehicle", 1f);
  }

  void TakeGoods()
  {
    if (gameManager.GetCurrentVehicleProp().isLoadedWithGoods) {
      Debug.Log("Destination");
      Arrow.transform.parent.position = GameObject.FindGameObjectWithTag("Destination").transform.position + Vector3.up * Height;
      CancelInvoke("TakeGoods");
    }
  }

  void FindVehicle()
  {
    Vehicle = GameObject.FindGameObjectWithTag("Player");
  }

  void Update () {
    if (Vehicle != null) {
      Vector3 vec = Vehicle.transform.position - Arrow.transform.position;
      // Zeroing the vertical part keeps the arrow level. Passing down as the up vector rolls it
      // 180 degrees about the direction it faces.
      Quaternion rotation = Quaternion.LookRotation(new Vector3(vec.x, 0f, vec.z), -Vector3.up);
      Arrow.transform.rotation = rotation;
    }    
  }
}
