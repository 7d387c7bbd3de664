using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;


public class FacebookEventlogger : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sends the standard Facebook tutorial-completion event. fb_success is passed as the string
    /// "1".
    /// </summary>
    public void TutorialCompleted()
    {
        var param = new Dictionary<string, object>
           {
               { "fb_content_id", "tutorial_complete" },
               { "fb_description", "clicked through the tutorial!" },
               { "fb_success", "1" }
           };
        FB.LogAppEvent(
            "fb_mobile_tutorial_completion",
            parameters: param
        );
    }
}
