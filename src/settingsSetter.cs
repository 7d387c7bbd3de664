/*
 * Drives a settings panel that starts hidden: Show copies the current quality level and the saved
 * audio flag into two labels, and the button handlers cycle quality through three levels, toggle
 * the audio flag in PlayerPrefs and request the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class settingsSetter : MonoBehaviour
{
    public Text AudioText;
    public Text QualityText;

    private List<QualityLevel> availableLevels = new List<QualityLevel>
    {
        QualityLevel.Fast,
        QualityLevel.Good,
        QualityLevel.Beautiful
    };

    private QualityLevel curQuality;

    private void Awake()
    {
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        curQuality = (QualityLevel)QualitySettings.GetQualityLevel();
        QualityText.text = curQuality.ToString();
        AudioText.text = PlayerPrefs.GetInt("Audio") == 1 ? "On" : "Off";
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnQuality()
    {
        // If the current level is not in the list, IndexOf returns -1, so the next pick is Fast.
        int index = availableLevels.IndexOf(curQuality);
        index++;
        // The modulo wraps Beautiful back to Fast.
        curQuality = availableLevels[index % availableLevels.Count];
        QualitySettings.SetQualityLevel((int)curQuality);
        QualityText.text = curQuality.ToString();
    }

    public void OnAudio()
    {
        if (PlayerPrefs.GetInt("Audio") == 1) PlayerPrefs.SetInt("Audio", 0);
        else PlayerPrefs.SetInt("Audio", 1);
        AudioText.text = PlayerPrefs.GetInt("Audio") == 1 ? "On" : "Off";
    }

    public void OnTutorial()
    {
        PlayerPrefs.SetInt("ForceTutorial", 1);
    }
}
