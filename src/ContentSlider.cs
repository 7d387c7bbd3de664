/*
 * Builds a side-scrolling list. Awake takes a prototype from the container and clones it once per
 * boat profile. Each entry adds 150 units of content width, and OnSlider shifts the container left
 * by that width times the slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentSlider : MonoBehaviour
{
    GameObject prototype;
    public Transform prototypeContainer;
    public Slider slider;
    private float width;

    public BoatProfileContainer _bpc;
    private void Awake()
    {
        prototype = this.GetProtoType(prototypeContainer);
        Setup(_bpc);
    }

    public void Setup(BoatProfileContainer bpc)
    {
        bpc.profiles.ForEach((item) =>
        {
            this.InstantiatePrototype(prototype);
        });
        // For example, 4 profiles give a width of 600, so a slider value of 0.5 puts the container
        // at x = -300.
        width = 150 * bpc.profiles.Count;    
    }

    public void Show()
    {

    }

    public void Hide()
    {

    }

    public void OnSlider(float val)
    {
        prototypeContainer.transform.localPosition = new Vector3(-width * val, 0, 0);
    }
}
