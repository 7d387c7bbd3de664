/*
 * Asset that groups TemplateMessage lists for losing and for winning.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Message", menuName = "Content/Messages/Container")]
public class MessageTemplateContainer : ScriptableObject
{
    public List<TemplateMessage> Lose;
    public List<TemplateMessage> Win;
}
