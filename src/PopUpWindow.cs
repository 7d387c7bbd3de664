using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message template; its button hides the window and then calls the given action.
/// </summary>
public class PopUpWindow : MonoBehaviour
{
    public Text Title;
    public Text Message;
    public Text ButtonText;
    public Button button;

    public void SetMessage(TemplateMessage message, Action onClose)
    {
        Title.text = message.Title;
        Message.text = message.Message;
        ButtonText.text = message.ButtonText;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            onClose?.Invoke();
        });
        gameObject.SetActive(true);
    }
}
