using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Name tag over an island, showing its owner's name.
/// </summary>
public class PlayerTag : MonoBehaviour
{
    public Text Label;

    public void SetEmpty()
    {
        Label.text = string.Empty;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void SetPlayer(Player player, bool isPlayer)
    {
        Label.text = player.playerName;
        Show();
    }
}
