/*
 * Shows, hides or flips this menu's game object as an overlay, and reports only flips to a
 * listener.
 */
using System;
using UnityEngine;

public class InGameMenuSystem : MonoBehaviour, IOverlay
{
    public Action<bool> OnStatusChanged { get; set; }

    public void SetActive(bool state)
    {
        gameObject.SetActive(state);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    internal void Toggle()
    {
        gameObject.SetActive(!gameObject.activeSelf);
        // Reads activeSelf after the flip, so listeners receive the new visibility.
        OnStatusChanged?.Invoke(gameObject.activeSelf);
    }
}
