/*
 * Offers upgrade choices on three buttons cloned from a template row. Show picks random upgrade
 * profiles, binds each button so that a click hides the panel and adds the chosen stats to the
 * given boat, then enables the canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : MonoBehaviour
{
    public Transform PrototypeContainer;
    GameObject prototype;
    List<Upgrade> UpgradeButtons = new List<Upgrade>();
    public Canvas myCANVAS;

    private void Awake()
    {
        this.prototype = this.GetProtoType(PrototypeContainer);
        // Three buttons are made once and reused on every Show; Show indexes them by upgrade, so
        // it expects no more than three upgrades.
        for(int x= 0; x< 3; x++)
        {
            UpgradeButtons.Add(this.InstantiatePrototype<Upgrade>(this.prototype));
        }
        Hide();
    }
    Boat RememberBoat;
    public void Show(Boat boat)
    {
        var Upgrades = ScriptableSettingsContainer.instance.Upgrades.GetRandom(3);
     for(int i=0;i< Upgrades.Count; i++)
        {
            UpgradeButtons[i].SetUpgrade(Upgrades[i], (item) =>
            {
        HandleSelectionMade(item);
        // The panel is hidden first, then the chosen stats are added to the boat captured by this
        // Show call.
        boat.stats+=item;
      });
        }

        myCANVAS.enabled = true;
  }



  public void HandleSelectionMade(BoatStats b)
  {

    Hide();
  }

  public void ReRoll()
  {

  }

  public void Hide()
  {
    this.myCANVAS.enabled = false;
  }
}
