/*
 * Shows a series of tutorial screens one at a time and keeps the current index in PlayerPrefs, so
 * progress carries over between sessions. On start, it opens the screen at the saved index if any
 * remain. Closing a screen hides it, advances the index, logs an event once the last is done, and
 * opens the next one. Overlay status events tell listeners when a screen is up.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Galnovo.Events;
using UnityEngine;

public class TutorialSystem : MonoBehaviour, IOverlay
{
    public List<GameObject> TutorialScreens;
    public Action<bool> OnStatusChanged { get; set; }
    int m_tutorialID;
    int TotalTutorials;
    public int TutorialID
    {
        get
        {

            // Every read goes to PlayerPrefs, and a missing key is written as 0, so a first run
            // starts at the first screen.
            if (PlayerPrefs.HasKey("tutorialID"))
            {

                m_tutorialID = PlayerPrefs.GetInt("tutorialID");
                return m_tutorialID;
            }
            else
            {
                PlayerPrefs.SetInt("tutorialID", 0);
                m_tutorialID = 0;
                return m_tutorialID;
            }
        }
        set {
            PlayerPrefs.SetInt("tutorialID", value);
            m_tutorialID = value;
        }
    }
    /// <summary>
    /// Done once the saved index reaches the screen count: with 4 screens, an index of 4 or more
    /// counts as complete.
    /// </summary>
    public bool IsCompleted => TotalTutorials <= TutorialID;
    private void Awake()
    {
        TotalTutorials = TutorialScreens.Count;
        TutorialScreens.ForEach((game) => { game.SetActive(false); });
    }
    private void Start()
    { 


            OpenTutorial();

    }

    private void Update()
    {
    }

    public void OnTutorialClose()
    {
        TutorialScreens[TutorialID].SetActive(false);
        TutorialID++;
        if (TotalTutorials <= TutorialID)
        {
            EventLogger.Instance.Log("fb_mobile_tutorial_completion");
        }
    // Listeners get false before the next screen opens, then true again if one remains.
    OnStatusChanged?.Invoke(false);

    OpenTutorial();
    }

    private void OpenTutorial()
    {
        // Guarding on the count stops indexing past the last screen once all have been shown.
        if (TotalTutorials > TutorialID)
        {
            OnStatusChanged?.Invoke(true);
            TutorialScreens[TutorialID].gameObject.SetActive(true);

        }
    }
}
