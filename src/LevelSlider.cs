/*
 * Shows a level and its progress fraction as a label, a floored percentage and a fill bar. The
 * tuple overload forwards to the two-argument one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSlider : MonoBehaviour
{
    public Text Lbl_level;
    public Text Lbl_percentage;
    public Image Img_Fillbar;

    public void UpdateBoatLevel((int lvl, float lvlProgression) levelAndProgression)
    {
        UpdateBoatLevel(levelAndProgression.lvl, levelAndProgression.lvlProgression);
    }

    public void UpdateBoatLevel(int lvl,float lvlProgression)
    {
        Lbl_level.text = string.Format("lvl:{0}", lvl);
        // Flooring means 0.756 shows as 75%.
        Lbl_percentage.text = string.Format("{0}%", Mathf.FloorToInt(lvlProgression * 100));
        Img_Fillbar.fillAmount = lvlProgression;
    }
}
