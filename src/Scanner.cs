/*
 * Calls every registered handler at a fixed interval from a single endless coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scanner : MonoBehaviour {
    public Collider[] colliders;
    bool IsScanning;
    private Action OnScanFinished;
    public void StartScan(float Interval,bool sortByDistance,Action HandleTrigger)
    {
    // Only the first call starts the coroutine and sets its interval; later calls just add
    // handlers to the running loop.
    if (!IsScanning)
    {
      StartCoroutine(ScanTrigger(Interval));
    }
    OnScanFinished += HandleTrigger;
    }
    IEnumerator ScanTrigger(float interval)
    {
        IsScanning = true;
    while (true)
    {
            OnScanFinished?.Invoke();
      yield return new WaitForSeconds(interval);
    }
  }
  }
