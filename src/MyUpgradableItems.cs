/*
 * Static tables pairing each upgrade item code with its price by shared index.
 */
using UnityEngine;

public class MyUpgradableItems : MonoBehaviour {
  public static int[] itemCodes = {
    1, 2, 3, 4, 5, 6
  };
  public static int[] itemPrices = {
    5000, 5000, 2500, 2500, 2500, 2500
  };
}
