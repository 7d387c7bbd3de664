/*
 * Each public handler opens one of three site strings with Application.OpenURL; the strings are
 * public fields set in the inspector.
 */
using UnityEngine;

public class SocialMediaBar : MonoBehaviour
{
    public string twitterSite;

    public string twitchSite;

    public string instaSite;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnInsta()
    {
        Application.OpenURL(instaSite);
    }
    public void OnTwitter()
    {
        Application.OpenURL(twitterSite);
    }
    public void onTwitch()
    {
        Application.OpenURL(twitchSite);
    }
}
