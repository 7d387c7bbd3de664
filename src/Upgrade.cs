/*
 * A single upgrade button: SetUpgrade fills its icon and text and stores the stats and a callback,
 * and a click hands the stats to that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Upgrade : MonoBehaviour
{
    public Image icon;
    public Text effectText;
    private BoatStats effect;
    Action<BoatStats> onPicked;
    private void Awake()
    {
    }
  public void SetUpgrade(UpgradeProfile up, Action<BoatStats> onPicked)
  {
    this.onPicked = onPicked;

        this.effect = up.stats;
        this.icon.sprite = up.icon;
        this.effectText.text = up.EffectToString();
    }
    public void HandleClick()
  {
    this.onPicked?.Invoke(this.effect);
  }
}
