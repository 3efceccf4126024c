/*
 * Tracks up to maxPassengers passengers in fixed slots, alongside a separate count.
 */
using UnityEngine;

public class PassengerManager : MonoBehaviour {
  public static int maxPassengers = 3;
  public int passengerCnt = 0;
  public GameObject[] passengers;
  
  void Start () {
    passengers = new GameObject[maxPassengers];
    for (int i = 0; i < maxPassengers; i++) {
      passengers[i] = null;
    }
  }

  public int GetPassengerCount()
  {
    return passengerCnt;
  }

  public void IncrementPassengerCount(GameObject passenger)
  {
    if (passengerCnt < maxPassengers) {
      int slot = 0;
      // Takes the first empty slot. The scan stops at the last index, so with 3 slots and slots 0
      // and 1 taken, slot 2 is written.
      while (slot < maxPassengers - 1 && passengers[slot] != null) {
        slot++;
      }
      passengers[slot] = passenger;
      passengerCnt += 1;
    }
  }

  public void DecrementPassengerCount(GameObject passenger)
  {
    if (passengerCnt > 0) {
      for (int i = 0; i < maxPassengers; i++) {
        if (passengers[i] == passenger) {
          // Clearing leaves a gap that the next add fills first.
          passengers[i] = null;
        }
      }
      passengerCnt -= 1;  
    }
  }  
}
