/*
 * Keeps one pair of Cinemachine cameras for each orientation and enables only the pair that
 * matches the screen. Each CamDuo holds a main and a zoomed camera, and enables one of the two
 * while it is active. FixedUpdate polls Screen.orientation, maps both landscape sides to
 * LandscapeLeft and every other value to Portrait, and switches pairs when that changes. LookAt
 * retargets the visible camera of both pairs, Zoom moves both pairs to their zoomed cameras before
 * retargeting, and StopZoom returns them to the main cameras.
 */
using Cinemachine;
using UnityEngine;


#region Helper Classes
[System.Serializable]
public class CamDuo
{
    private bool Active;
    private bool Zoom;
    public CinemachineVirtualCamera  Main;
    public CinemachineVirtualCamera  Zoomed;
    

    public Transform LookAt
    {
        set
        {
            // Only the camera chosen by Zoom is retargeted, so set the zoom first.
            if (!Zoom)
                Main.LookAt = value;
            else
                Zoomed.LookAt = value;
            if (!Zoom)
                Main.Follow = value;
            else
                Zoomed.Follow = value;
        }
    }

    public void SetActive(bool state)
    {
        Active = state;
        if (Active)
        {
            Main.enabled = !Zoom;
            Zoomed.enabled = Zoom;
        }
        else
        {
            // An inactive pair turns off both cameras, whatever its zoom state.
            Main.enabled = Active;
            Zoomed.enabled = Active;
        }
    }

    /// <summary>
    /// Reapplies the last SetActive state, so zooming a pair that is inactive keeps both of its
    /// cameras off.
    /// </summary>
    public void SetZoom(bool state)
    {
        Zoom = state;
        SetActive(Active);
    }
}
#endregion

// Used to switch cams when the devices orientation is changing.
public class MainCamSystem : MonoBehaviour
{
    public static MainCamSystem instance;
    public ScreenOrientation FakeOrientation;
    ScreenOrientation CurrentOrientation;
    public CamDuo LandscapeCam;
    public CamDuo PortraitCam;

    public Vector3 landscapeDefaultOffset;
    public Vector3 landscapeZoomOffset;    
    public Vector3 portraitDeafaultOffset;
    public Vector3 portraitZoomOffset;

    void Awake()
    {
        instance = this;
        OnOrientationChange(Screen.orientation);
    }

    ScreenOrientation MapOrientation(ScreenOrientation orientation)
    {
        // PortraitUpsideDown and any other non-landscape value fall through to Portrait.
        if (orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight)
            return ScreenOrientation.LandscapeLeft;
        else
            return ScreenOrientation.Portrait;
        
    }

  

    private void FixedUpdate()
    {
      var orientation = MapOrientation(Screen.orientation);
        if (CurrentOrientation != orientation)
        {
            OnOrientationChange(orientation);
            CurrentOrientation = orientation;
        }

    }

    public Transform LookAt
    {
        set
        {
            LandscapeCam.LookAt = value;
            PortraitCam.LookAt = value;
        }
    }
    public Transform Zoom
    {
        set
        {
            // Zoom is set before LookAt because CamDuo.LookAt targets whichever camera the zoom
            // state selects.
            LandscapeCam.SetZoom(true);
            LandscapeCam.LookAt = value;
            PortraitCam.SetZoom(true);
            PortraitCam.LookAt = value;
        }
    }
    public void StopZoom()
    {
        LandscapeCam.SetZoom(false);
        PortraitCam.SetZoom(false);
    }


    /// <summary>
    /// Only LandscapeLeft and Portrait activate a pair, so it expects values already mapped by
    /// MapOrientation.
    /// </summary>
    void OnOrientationChange(ScreenOrientation orientation)
    {
        LandscapeCam.SetActive(orientation == ScreenOrientation.LandscapeLeft);
        PortraitCam.SetActive(orientation == ScreenOrientation.Portrait);
        CurrentOrientation = orientation;
    }
}
