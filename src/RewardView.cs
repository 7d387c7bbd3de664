/*
 * End-of-round reward panel. Awake captures a prototype from UnlockContainer and hides the panel.
 * Show saves, then shows the score text. Every newly unlocked boat gets an event logged, but only
 * the first is offered as a clickable item. Clicking it sets that boat as the user's skin and
 * closes the panel; closing logs a play and returns to the menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RewardView : MonoBehaviour
{
    public Text scoretext;
    GameObject prototype; 
    public Transform UnlockContainer;
    void Awake()
    {
        prototype  = this.GetProtoType(UnlockContainer);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Saves first, then compares the boats unlocked by the totals at the round's start
    /// (GetRoundScore) with those unlocked by the totals now; the extra ones count as newly gained.
    /// </summary>
    public void Show()
    {
        GeneralManager.Instance.SaveUser();
        Statistics RoundScore = GameSession.CurrentSession.GetRoundScore;
        // The score text is taken from this difference between the current totals and RoundScore.
        Statistics Difference = GeneralManager.Instance.User.stats.Difference(RoundScore);
        var unlockedboats = ScriptableSettingsContainer.instance.boatProfiles.GetUnlockedProfiles(RoundScore);

        var readyboats = ScriptableSettingsContainer.instance.boatProfiles.GetUnlockedProfiles(GeneralManager.Instance.User.stats);

        //Should unlock new boat
        if (readyboats.Count != unlockedboats.Count)
        {
            // Keeps only boats that were locked at round start; for example, 3 unlocked before and
            // 5 now leaves 2.
            readyboats.RemoveAll(item => unlockedboats.Contains(item));
            Debug.Log("GAINED BOATS " + readyboats.Count);
            bool showfirst = true;
            foreach (var rb in readyboats)
            {
                Singleton<Galnovo.Events.EventLogger>.Instance.Log("unlocked_" + rb.GetSprite().name);
                if (showfirst)
                {
                    ShowUnlocked(rb);
                    showfirst = false;
                }
            }
        }       

        scoretext.text = Difference.Score();
        gameObject.SetActive(true);
    }

    private void ShowUnlocked(IUnlockableProfile bp)
    {
        RewardItem ri = this.InstantiatePrototype<RewardItem>(prototype);
        ri.sprite = bp.GetSprite();
        ri.button.onClick.AddListener(
            () =>
            {
                // The skin ID is the boat's position in the profile list.
                GeneralManager.Instance.User.SkinID = ScriptableSettingsContainer.instance.boatProfiles.profiles.IndexOf(bp as BoatProfile);
                OnClose();
            }

            );
    }

    public void OnClose()
    {
        // Every close, whether through the button or directly, logs a play before going to the
        // menu.
        GeneralManager.Instance.User.LogPlay();
        GameUI.instance.OnMenu();
    }
}
