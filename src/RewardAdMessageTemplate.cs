/*
 * TemplateMessage asset that adds the label text for a reward button.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Reward Message", menuName = "Content/Messages/Reward Message")]
public class RewardAdMessageTemplate : TemplateMessage
{
    public string rewardButtonText;
}
