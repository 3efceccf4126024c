/*
 * Per-vehicle data set in the inspector: identity, price and unlock flag, driving figures, camera
 * placement, upgrade flags, and colour, horn and texture options. It also lists objects to hide in
 * game or in the garage. In the shown code, isLoadedWithGoods is the only field changed while
 * playing.
 */
using UnityEngine;

public class MyVehicleProp : MonoBehaviour
{
  public VehicleType vehicleType;
  public string vehName;
  public int vehId;
  public int price;
  public bool isUnlocked;
  public float maxSpeed = 5;
  public float power = 5;
  public float brake = 6;
  public float handling = 6;
  public int lives = 1;
  public float camHeight = 2f;
  public float camDistance = 6f;
  public float extraCashPercent = 0f;
  public Transform vehDoor;

  public bool isABSEnabled = false;
  public bool isAntiRollBarEnabled = false;
  public bool isCrossPlyTyresEnabled = false;
  public bool isFogLampEnabled = false;
  public bool isRacingECUEnabled = false;
  public bool isCustomExhaustEnabled = false;
  public bool isNOS = false;

  public GameObject body;
  public int colorId = 0;
  public int hornId = 0;
  
  public GameObject shadow;

  public Material vehMaterial;
  public Material extraVehMaterial;

  public Texture[] vehTextures;
  public Texture[] extraVehTextures;
  
  public Transform GoodsHolder;  
  /// <summary>
  /// ParkingArea sets this flag when goods are picked up, and PickupVehicle clears it on delivery.
  /// </summary>
  public bool isLoadedWithGoods = false;
  public bool isColorChangeable;

  public GameObject[] HideInGame;
  public GameObject[] HideInGarage;

	public GameObject  [] hornObjs;
	public GameObject HeadLightProjector;

  /// <summary>
  /// Auto, Taxi and Bus count as passenger vehicles in PickupVehicle. Only an unloaded Truck can
  /// take on goods.
  /// </summary>
  public enum VehicleType
  {
    Auto,
    Taxi,
    Bus,
    Truck
  }
}
