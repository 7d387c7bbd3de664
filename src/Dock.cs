/*
 * Runs a dock's arrival sequence, made of a PlayableDirector timeline, an optional child virtual
 * camera and a swimmer. Awake caches the camera and the swimmer's start position, leaves the
 * timeline stopped and hides the camera. EnableAnim then plays the timeline, SetSwimmer aims and
 * paces the swimmer, and DisableAnim hides the swimmer and puts it back at its start.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;

public class Dock : MonoBehaviour
{
    public Transform[] DockingNodes;
    public Transform CharacterNode;
    public CinemachineVirtualCamera cvc;
    public GameObject playeable;
    PlayableDirector pd;
    public Swimmer swimmer;
    private Vector3 startPos;

    private void Awake()
    {
        cvc = GetComponentInChildren<CinemachineVirtualCamera>();
        startPos = swimmer.transform.position;
        pd = playeable.GetComponent<PlayableDirector>();
        // Play followed at once by Stop leaves the timeline stopped until EnableAnim plays it.
        pd.Play();
        pd.Stop();
        if (cvc!=null)
        cvc.gameObject.SetActive(false);
    }

    internal float GetClosestDistance(Vector3 position)
    {
        // Compares only the first two docking nodes, so DockingNodes needs at least two entries.
        return Mathf.Min(Vector3.Distance(position, DockingNodes[0].position), Vector3.Distance(position, DockingNodes[1].position));
    }

    /// <summary>
    /// Uses the dock's own camera when movement cams are enabled and it has one; otherwise the main
    /// cameras zoom onto this dock.
    /// </summary>
    public void EnableAnim()
    {
        if (ScriptableSettingsContainer.instance.EnableMovementCam && cvc != null)
            cvc.gameObject.SetActive(true);
        else
            MainCamSystem.instance.Zoom = transform;
        pd.Play();
    }

    public void SetSwimmer(Transform boatTransform, float swimduration)
    {
        swimmer.transform.LookAt(boatTransform);
        // Speed is distance over duration, measured from the dock rather than from the swimmer;
        // for example, 12 units in 3 seconds gives 4.
        swimmer.SetSwimmingSpeed(Vector3.Distance(transform.position, boatTransform.position) / swimduration);
    }

    public void DisableAnim()
    {
        swimmer.gameObject.SetActive(false);
        swimmer.transform.position = startPos;
    }
}
