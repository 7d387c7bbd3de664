/*
 * Shows an archipelago in a preview slot. Each Display call destroys the island shown before,
 * spawns a randomly picked island prefab of the profile as a child, and passes it with its
 * selection state to the detail display.
 */
using UnityEngine;

public class ArchipelagoPreview : MonoBehaviour
{
    GameObject displayed;
    private IUnlockableProfile UsedSkin;
    public UnlockDetailDisplay udd;

    public void Display(Archipelago ArchipelagoProfile, bool isSelected)
    {
        UsedSkin = ArchipelagoProfile;
        if (displayed != null)
            Destroy(displayed);
        var isl = ArchipelagoProfile.Islands.GetRandom();
        displayed = Instantiate(isl, transform);
        udd.SetProfile(displayed, UsedSkin);
        udd.SetSeletionState(isSelected);
    }
}
