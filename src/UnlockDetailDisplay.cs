/*
 * Fills a details panel for one unlockable profile. SetProfile sets the name and first destroys
 * the requirement nodes from the previous call. For an unlocked profile it shows the select
 * button. For a locked one it paints the given object's renderers with BlackSkin, hides its
 * TargetIndicators child and builds one requirement node per progress value. OneSelect notifies
 * the CustomizationMenu and switches the panel to its selected state.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnlockDetailDisplay : MonoBehaviour
{
    #region Refs

    #region UI Elements

    [Header("UI Elements")]
    public Text ObjectName;
    public GameObject Selected;
    public GameObject lockedIcon, SelectSkinButton, RequirementsList;
    private Button selectButton;
    [Header("Required links")]
    public CustomizationMenu CustomizationMenu;
    public Material BlackSkin;
    public Transform requirmentNodeContainer;

    #endregion

    #endregion
    private GameObject prototype;

    private void Awake()
    {
        // Awake caches the node prototype and the select button before Hide deactivates the panel,
        // because SetRequirementNodes and SetSeletionState rely on both.
        prototype = this.GetProtoType(requirmentNodeContainer);
        selectButton = SelectSkinButton.GetComponentInChildren<Button>();
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void SetProfile(GameObject go, IUnlockableProfile profile)
    {
        ObjectName.text = profile.GetObjectName();
        ClearUnlockText();

        if (GeneralManager.Instance.User.HasUnlocked(profile))
        {
            SetPanelsForAvailablity(true);
        }
        else
        {
            SetPanelsForAvailablity(false);
            foreach (var renderer in go.GetComponentsInChildren<Renderer>())
            {
                renderer.material = BlackSkin;

                // Setting material replaces only the first slot, so renderers with two or three
                // slots are overwritten whole; other slot counts keep their remaining materials.
                if (renderer.materials.Length == 2)
                {
                    renderer.materials = new[] { BlackSkin, BlackSkin };
                }

                if (renderer.materials.Length == 3)
                {
                    renderer.materials = new[] { BlackSkin, BlackSkin, BlackSkin };
                }
            }

            var indicators = go.GetComponentInChildren<TargetIndicators>();

            if (indicators != null)
            {
                indicators.gameObject.SetActive(false);
            }

            SetRequirementNodes(GeneralManager.Instance.User.GetUnlockProgress(profile));
        }

    }

    /// <summary>
    /// Tracks the nodes built for the current profile, so that ClearUnlockText can destroy them on
    /// the next SetProfile.
    /// </summary>
    List<UnlockRequirements> requirementNodes = new List<UnlockRequirements>();

    public void ForceName(string s)
    {
        ObjectName.text = s;
    }

    private void SetPanelsForAvailablity(bool available)
    {
        lockedIcon.SetActive(!available);
        SelectSkinButton.SetActive(available);
        RequirementsList.SetActive(!available);
    }

    /// <summary>
    /// True shows the Selected marker and hides the select button; false does the reverse.
    /// </summary>
    public void SetSeletionState(bool state)
    {
        selectButton.gameObject.SetActive(!state);
        Selected.gameObject.SetActive(state);
    }

    private void SetRequirementNodes(List<UnlockValue> values)
    {
        values.ForEach(item =>
        {
            // An empty list adds no nodes, which leaves the requirements list blank.
            var nr = this.InstantiatePrototype<UnlockRequirements>(prototype);
            nr.Set(item);
            requirementNodes.Add(nr);
        });
    }

    private void ClearUnlockText()
    {
        if (requirementNodes.Count != 0)
        {
            requirementNodes.ForEach(item =>
            {
                Destroy(item.gameObject);
            });

            requirementNodes.Clear();
        }
    }

    public void OneSelect()
    {
        CustomizationMenu.Select();
        SetSeletionState(true);
    }
}
