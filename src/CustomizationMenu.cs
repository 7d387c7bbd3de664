/*
 * Drives the customization menu, where the player browses boat skins and archipelagos. Awake reads
 * the saved indices from the user, Start previews them and hides the menu, and Show and Hide
 * toggle it; Hide also restores both previews to the saved choices. Topic 0 browses boats and any
 * other topic browses archipelagos, while topic 2 also hides the detail previewer. SwitchSelection
 * steps the browsed index with wraparound, and Select writes it back to the user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationMenu : MonoBehaviour
{
    public BoatPreview bp;
    public ArchipelagoPreview ap;
    public BoatProfileContainer bpc;
    public ArchipelagoProfileContainer apc;
    private int CurrentBoat;
    private int CurrentArchipelago;
    /// <summary>
    /// Starts at 0, so the first Show opens the boat topic.
    /// </summary>
    private int CurrentToppic;
    public Text Topic;
    public List<TopicCamBinding> Toppics;
    public MenuCamSystem camsystem;
    public UnlockDetailDisplay previewer;
    public GameObject SwitcherButtons;
    private void Awake()
    {
        CurrentArchipelago = GeneralManager.Instance.User.Archipelago;
        CurrentBoat = GeneralManager.Instance.User.SkinID;
    }
    void Start()
    {
        ap.Display(apc.profiles[CurrentArchipelago], true);
        bp.Display(bpc.profiles[CurrentBoat], true);
        // The previews are built before the menu hides, so they are ready at the first Show.
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        SetToppic(CurrentToppic);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        camsystem.SwitchToCam(CamState.menu);
        previewer.Hide();
        CurrentArchipelago = GeneralManager.Instance.User.Archipelago;
        CurrentBoat = GeneralManager.Instance.User.SkinID;
        ap.Display(apc.profiles[CurrentArchipelago], true);
        bp.Display(bpc.profiles[CurrentBoat], true);

    }

    public void SwitchTopic(int offset)
    {
        CurrentToppic += offset;
        // C# % keeps the sign of a negative number, so stepping below zero jumps straight to the
        // last topic; for example, 0 + (-1) becomes Count - 1.
        if (CurrentToppic < 0)
        {
            CurrentToppic = Toppics.Count - 1;
        }
        else
            CurrentToppic %= Toppics.Count;
        SetToppic(CurrentToppic);
    }

    private void SetToppic(int toppicid)
    {
        Topic.text = Toppics[toppicid].TopicName;        
        camsystem.SwitchToCam(Toppics[toppicid].camstate);
        if (toppicid == 2)
        {
            previewer.Hide();
        }
        else
        {
            previewer.Show();
        

            // Resyncs only when the saved value differs from the browsed one, which drops any
            // unselected browsing when the topic changes.
            if (CurrentArchipelago != GeneralManager.Instance.User.Archipelago)
            {
                CurrentArchipelago = GeneralManager.Instance.User.Archipelago;
                // CurrentArchipelago was just set to the saved value, so the selection flag passed
                // here is true.
                ap.Display(apc.profiles[CurrentArchipelago % apc.profiles.Count], CurrentArchipelago == GeneralManager.Instance.User.Archipelago);
            }

            if (CurrentBoat != GeneralManager.Instance.User.SkinID)
            {
                CurrentBoat = GeneralManager.Instance.User.SkinID;
                bp.Display(bpc.profiles[CurrentBoat % bpc.profiles.Count], CurrentBoat == GeneralManager.Instance.User.SkinID);

                }
            // The forced name follows the topic: the boat's name for topic 0, the archipelago's
            // name for any other topic.
            if (toppicid == 0)
                previewer.ForceName(bpc.profiles[CurrentBoat % bpc.profiles.Count].GetObjectName()); 
            else
                previewer.ForceName(apc.profiles[CurrentArchipelago % apc.profiles.Count].GetObjectName());
            }

    }

    public void Select()
    {
        Debug.Log("Saving Changes");
        // Saves only the index of the current topic; the modulo keeps it inside the profile list.
        if (CurrentToppic == 0)
            GeneralManager.Instance.User.SkinID = CurrentBoat % bpc.profiles.Count;
        else
            GeneralManager.Instance.User.Archipelago = CurrentArchipelago % apc.profiles.Count;
    }

    public void SwitchSelection(int offset)
    {
        if (CurrentToppic == 0)
        {
            CurrentBoat += offset;
            // A negative index wraps to the last profile, and the modulo below handles running
            // past the end; for example, 5 with 5 profiles becomes 0.
            if (CurrentBoat < 0)
            {
                CurrentBoat = bpc.profiles.Count - 1;
            }
            CurrentBoat %= bpc.profiles.Count;
            // The flag marks whether the browsed boat is the one already saved.
            bp.Display(bpc.profiles[CurrentBoat % bpc.profiles.Count], CurrentBoat == GeneralManager.Instance.User.SkinID);
        }
        else
        {
            CurrentArchipelago += offset;
            if (CurrentArchipelago < 0)
            {
                CurrentArchipelago = apc.profiles.Count - 1;
            }
            CurrentArchipelago %= apc.profiles.Count;
            ap.Display(apc.profiles[CurrentArchipelago % apc.profiles.Count], CurrentArchipelago == GeneralManager.Instance.User.Archipelago);
        }
    }
}
