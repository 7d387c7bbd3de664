/*
 * Shows a world-space canvas with sliders for a boat's carried food and people as fractions of
 * their maximums, hiding it when the boat carries nothing and keeping it unrotated while shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoatUI : MonoBehaviour
{

    public Slider FishSlider;
    public Slider PeopleSlider;
    private bool activeUpdate;
    public Canvas canvas;
    void Awake()
    {
        canvas.worldCamera = Camera.main;
    }
    public void LateUpdate()
    {
        if (activeUpdate)
        {
            // Resets the world rotation after the boat has moved and turned this frame, so the
            // bars stay level; it only runs while the canvas is shown.
            transform.rotation = Quaternion.identity;
        }

    }
    public void SetBoatUI(Loot loot, Loot Maxloot)
    {
        if (loot.food == 0 && loot.people == 0)
        {

            canvas.enabled = false;
       activeUpdate = false;
      return;
    }
    canvas.enabled = true;
    activeUpdate = true;
    // The float cast keeps the fraction: 30 food against a maximum of 120 gives 0.25, where
    // integer division would give 0.
    FishSlider.value =(float)loot.food/ Maxloot.food;
    PeopleSlider.value = (float)loot.people / Maxloot.people;
    }
}
