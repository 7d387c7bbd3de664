using UnityEngine;

/// <summary>
/// Boat preview is used by the customization manager to display the currently selected skin.
/// </summary>
public class BoatPreview : MonoBehaviour
{
    GameObject displayed;
    private BoatProfile UsedSkin;
    public UnlockDetailDisplay udp;
    public void Display(BoatProfile bp, bool isCurrentSkin)
    {
        UsedSkin = bp;
        if (displayed != null)
            Destroy(displayed);
        displayed = Instantiate(bp.BoatPrefab, transform);
        udp.SetProfile(displayed, bp);
        udp.SetSeletionState(isCurrentSkin);

    }

    /// <summary>
    /// Bobs around defaultHeight; a larger bobHeight gives a smaller swing, since the sine is
    /// divided by it.
    /// </summary>
    private void FixedUpdate()
    {
        if (UsedSkin != null)
            transform.position = new Vector3(transform.position.x, UsedSkin.defaultHeight + Mathf.Sin(Time.time* UsedSkin.bobSpeed) / UsedSkin.bobHeight, transform.position.z);
    }
}
