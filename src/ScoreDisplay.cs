/*
 * Counts the fish, people and experience displays up or down toward new targets over fixed
 * durations, instead of jumping. Each setter records a start and a target and resets its timer.
 * FixedUpdate then advances each timer, lerps between the two values and pushes the result to the
 * text or the level slider, until the timer reaches its maximum.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplay : MonoBehaviour
{
  public Text fish;
  public Text people;
  public LevelSlider slider;
    /// <summary>
    /// The timers start at 1, not at their maximum, so the first physics steps animate from the
    /// zero start values.
    /// </summary>
    private float fishTimer=1;
  private float peopleTimer = 1;
  private float experienceTimer = 1;

    private float MAXfishTimer=2;
  private float MAXpeopleTimer = 2;
  private float MAXexperienceTimer = 3;
  float StartExperience, targetExperience;
  int StartFish, StartPeople;
  int targetFish , targetPeople;



  void FixedUpdate () {
    if (fishTimer < MAXfishTimer)
    {
            // Clamping lands the last step exactly on the target; halfway through, at a timer of 1
            // of 2, going from 10 to 20 shows 15, and CeilToInt turns 15.1 into 16.
            fishTimer = Mathf.Min(fishTimer + Time.fixedDeltaTime,MAXfishTimer);
            SetFishDisplay(Mathf.CeilToInt(Mathf.Lerp(StartFish,targetFish, fishTimer/MAXfishTimer)));
    }

    if (peopleTimer < MAXpeopleTimer)
        {
            peopleTimer = Mathf.Min(peopleTimer + Time.fixedDeltaTime, MAXpeopleTimer);
            SetPeopleDisplay(Mathf.CeilToInt(Mathf.Lerp(StartPeople,targetPeople,peopleTimer/MAXpeopleTimer)));
        }
    if (experienceTimer < MAXexperienceTimer)
    {
      experienceTimer = Mathf.Min(experienceTimer + Time.fixedDeltaTime, MAXexperienceTimer);
      SetExperienceDisplay(Mathf.Lerp(StartExperience,targetExperience,experienceTimer/MAXexperienceTimer));
    }
  }
    public void SetExperience(float count)
    {
    // Each new value animates from the previous target, not from the value currently shown.
    StartExperience = targetExperience;
    targetExperience = count;
    experienceTimer = 0;
  }
    public void SetPeople(int count)
  {
    // While the start is 0, the start is set to the count as well, so the display jumps straight
    // to it with no count-up.
    if (StartPeople == 0)
    {
      StartPeople = targetPeople = count;
    }
    else
    {
      StartPeople = targetPeople;
    }

        targetPeople = count;
    peopleTimer = 0;
    
  }

    public void SetFish(int count)
  {
    // Same rule as for people: a zero start makes the value appear at once, and later changes
    // count from the last target.
    if (StartFish == 0)
    {
      StartFish = targetFish = count;
    }
    else
    {
      StartFish = targetFish;
    }

    targetFish = count;
    fishTimer = 0;
    
  }
    

    private void SetFishDisplay(int count)
    {
        fish.text = count.ToString();
    }
 
    private void SetExperienceDisplay(float count)
    {
    // The raw experience is turned into a level and progress pair by the level settings before the
    // slider shows it.
    slider.UpdateBoatLevel(ScriptableSettingsContainer.instance.playerLevelSettings.GetLevelAndProgress(count));

  }
   
    private void SetPeopleDisplay(int count)
    {
        people.text = count.ToString();
    }
}
