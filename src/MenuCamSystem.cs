/*
 * Enables every camera bound to the requested CamState and disables the rest. Awake applies
 * StartState at startup.
 */
using Cinemachine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// This handles the Cam in the main menu.
public class MenuCamSystem : MonoBehaviour
{
    public List<CamStateBinding> cams;
    public CamState StartState; 
    CamState activeState;

    private void Awake()
    {
        SwitchToCam(StartState);
    }

    public void SwitchToCam(CamState state)
    {
        // Several bindings may share a state, and all of them are enabled together.
        cams.ForEach(item =>
        {
            if (item.state != state)
            {
                item.cam.enabled = false;
            }
            else
            {
                item.cam.enabled = true;
            }
        });
        activeState = state;
    }
}
