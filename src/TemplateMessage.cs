/*
 * Asset holding the title, body and button text of a pop-up.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Message", menuName = "Content/Messages/Pop Up")]
public class TemplateMessage : ScriptableObject
{
    public string Title;
    public string Message;
    public string ButtonText;
}
