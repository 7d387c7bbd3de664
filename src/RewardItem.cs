/*
 * Pairs a Button with an Image; the write-only sprite property replaces the Image's sprite.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
    public Button button;
    public Image BoatImage;

    public Sprite sprite
    {
        set
        {
            BoatImage.sprite = value;
        }
    }
}
