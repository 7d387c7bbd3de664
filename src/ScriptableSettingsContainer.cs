/*
 * Scene component that exposes the game's configuration assets through a static instance set in
 * Awake. That instance stays null until this Awake has run.
 */
using UnityEngine;

// Contains all available Core stat profiles.
public class ScriptableSettingsContainer : MonoBehaviour {
	public static ScriptableSettingsContainer instance;
    /// <summary>
    /// Read by Dock.EnableAnim to choose between the dock's own camera and the main camera zoom.
    /// </summary>
    public bool EnableMovementCam;
    public IslandLevels islandLevels;
    public PlayerLevelSettings playerLevelSettings;
    public AIProfileContainer AIProfiles;
    public ArchipelagoProfileContainer Archipelagos;
    public BoatProfileContainer boatProfiles;
    public UpgradeProfileContainer Upgrades;
    public TutorialSettings tutorials;
    public MessageTemplateContainer Messages;

    void Awake()
    {
		instance = this;
    }
}
