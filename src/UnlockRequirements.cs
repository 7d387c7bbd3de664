/*
 * Shows one unlock requirement as a description, a progress label and a fill-bar value computed by
 * UnlockValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockRequirements : MonoBehaviour
{
    public Text Description;
    public Text Values;
    public Slider fillBar;
    internal void Set(UnlockValue item)
    {
        Description.text = item.Description;
        Values.text = item.Values;
        fillBar.value = item.fillBar;
    }
}

public class UnlockValue
{
    public string Description;
    public string Values;
    public float fillBar;
    public UnlockValue(string decription, float have, float required)
    {
        Description = decription;
        // The label is set only while the requirement is unmet. For example, have 3 and required 5
        // give "3/5" and 0.6, while have 5 leaves Values null and gives 1.
        if (have < required)
        {
            Values = string.Format("{0}/{1}", have, required);

        }
        fillBar = have / required;
    }
}
