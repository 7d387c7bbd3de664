/*
 * Lists the three menu camera states and pairs them with virtual cameras or with topic names.
 */
using Cinemachine;

public enum CamState
{
    menu,
    boat,
    archipelago
}

[System.Serializable]
public class CamStateBinding
{
    public CamState state;
    public CinemachineVirtualCamera cam;
}

[System.Serializable]
public class TopicCamBinding
{
    public string TopicName;
    public CamState camstate;
}
