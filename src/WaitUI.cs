/*
 * Cycles a loading screen's image, caption and loading text on an async loop started in Awake,
 * until StopLoadingScreen clears the flag and hides the object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class WaitUI : MonoBehaviour
{
    public bool isLoading=true;
    public Image icon;
    public Text textLbl;
    public Text loadingText;
    public List<Sprite> images;
    public List<string> text;
    public List<string> loadingStrings;

    private int counter;
   private int loadingCounter=0;

  private void Awake()
  {
    this.DoLoading();

  }

  /// <summary>
  /// Each outer pass shows the next image and caption pair, then runs through the loading strings
  /// twice at 200 ms per step: 3 strings give 6 steps, 1.2 seconds.
  /// </summary>
  private async void DoLoading()
  {
    while (isLoading)
    {
      icon.sprite = images[counter % images.Count];
      textLbl.text = text[counter % text.Count];
      while (isLoading && loadingCounter < loadingStrings.Count*2)
      {
                loadingText.text = loadingStrings[loadingCounter % loadingStrings.Count];
                loadingCounter++;
                await Task.Delay(200);
    }
      loadingCounter = 0;
      counter++;
    }
  }

  public void StopLoadingScreen()
  {
    // The loop sees the cleared flag only after its current delay ends, so one more text update
    // can follow.
    this.isLoading=false;
    this.gameObject.SetActive(false);
    }
}
