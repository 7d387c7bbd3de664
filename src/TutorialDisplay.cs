/*
 * Shows tutorial text in an overlay panel with either a plain layout or an image layout. Display
 * passes a step's lines and sprites to Queue. Queue shows the first pair, then either closes on
 * the last line or drops that pair and recurses on the next click. DisplaySubStep and
 * DisplayAndLoadGame show one message whose button runs a callback or loads the game scene.
 * OnStatusChanged reports true when a line is shown and false on Hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialDisplay : MonoBehaviour, IOverlay
{
    public Action<bool> OnStatusChanged { get; set; }
    public Button closebutton;
    public Text Title;
    public Text ButtonText;
    /// <summary>
    /// Reads the Text under whichever panel is active, so set the layout before setting text.
    /// DisplaySubStep keeps the layout the previous call left.
    /// </summary>
    public Text Text
    {
        get
        {
            if (Content.activeSelf)
            { 
                return Content.GetComponentInChildren<Text>();
            } else
            {
                return ContentWithImage.GetComponentInChildren<Text>();
            }
        }
    }
    public Image spriteholder;
    public GameObject ContentWithImage;
    public GameObject Content;
    private TutorialStep ts;

    void Awake()
    {
        Hide();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
        OnStatusChanged?.Invoke(false);
    }
    public void Display(TutorialStep step)
    {
        ts = step;
        Title.text = "Tutorial";
        closebutton.onClick.RemoveAllListeners();
        if (step.lines == null || step.lines.Count == 0)
        {
            Hide();
            return;
        }
        Queue(step.lines, step.sprites, Hide);
        gameObject.SetActive(true);
    }
    void Queue(List<string> texts,List<Sprite> sprites, Action finalAction)
    {
        // Sprites are read in step with texts, so the sprites list needs at least as many entries
        // as the texts list. A null sprite selects the text-only layout.
        Sprite sp = sprites[0];
        if (sp != null)
        {
            spriteholder.sprite = sp;
            ContentWithImage.SetActive(true);
            Content.SetActive(false);
        } else
        {
            ContentWithImage.SetActive(false);
            Content.SetActive(true);
        }
        Text.text = texts.First();

        OnStatusChanged?.Invoke(true);
        // Each line replaces the button's listener; the last line closes via finalAction.
        closebutton.onClick.RemoveAllListeners();
        if (texts.Count == 1)
        {
            closebutton.onClick.AddListener(() => {
                finalAction();
            });
        } else
        {
            // Consumes the step's own lists. For a three-line step, two clicks remove two pairs,
            // and the third line, once its count is 1, wires finalAction. Only that last pair
            // stays in the TutorialStep.
            texts.RemoveAt(0);
            sprites.RemoveAt(0);
            closebutton.onClick.AddListener(() => {
                Queue(texts, sprites, finalAction);
            });
        }
       

    }

    public void DisplaySubStep(string sub, Action NextStep = null)
    {
        Title.text = "Tutorial";
        Text.text = sub;
        closebutton.onClick.RemoveAllListeners();
        closebutton.onClick.AddListener(() => {
            Hide();
            NextStep?.Invoke();
        });
        gameObject.SetActive(true);
    }
    public void DisplayAndLoadGame(string sub)
    {
        ContentWithImage.SetActive(false);
        Content.SetActive(true);
        Title.text = "Tutorial";
        Text.text = sub;
        closebutton.onClick.RemoveAllListeners();
        closebutton.onClick.AddListener(() => {
            SceneManager.LoadScene(Scenes.GAME);
        });
        gameObject.SetActive(true);
    }
}
