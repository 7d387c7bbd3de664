/*
 * Shows this object with exactly one of two markers: SetHome activates HomeTarget and hides
 * OtherTarget, SetTarget does the reverse.
 */
using UnityEngine;

public class TargetIndicators : MonoBehaviour
{

    public GameObject HomeTarget;
    public GameObject OtherTarget;

    void Awake()
    {
    }

    public void SetTarget()
    {
        gameObject.SetActive(true);
        Set(false);
    }

    public void SetHome()
    {
        gameObject.SetActive(true);
        Set(true);
    }

    void Set(bool home)
    {
        HomeTarget.gameObject.SetActive(home);
        OtherTarget.gameObject.SetActive(!home);
    }
}
