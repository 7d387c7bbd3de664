/*
 * Drives what an island shows: the people standing on it, its house levels, its player tag and
 * indicators, and, for the player's own island, a loot camera and looping music. Init(Island,
 * Player) runs once and builds the camera and audio only when the owner's boat uses BoatClicker;
 * otherwise it destroys the gate and hut. SetVisuals maps loot to pooled Person objects and a
 * house level. Docking calls queue timed actions in undockActions. FixedUpdate runs each one once
 * Time.timeSinceLevelLoad passes its time, and also handles music beat detection and the glide of
 * the audio source.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;

public class IslandVisuals : MonoBehaviour
{
    /// <summary>
    /// Loot camera child, created only in the player branch of Init(Island, Player); it stays null
    /// on other islands.
    /// </summary>
    private GameObject LootCam;
    private SecurityGate gate;
    private FoodHut hut;
    public PlayerTag PlayerTag;
    public TargetIndicators IslandIndicatiors;
    private Island _island;
    public List<HouseLevels> houses = new List<HouseLevels>();

    public List<Loot> buildingRequirements = new List<Loot>();//donate,requirement

    private List<HouseLevels> usedHouses = new List<HouseLevels>();
    private GameObject AudioPlayer;
    private AudioSource ac;

    private List<Person> peopleSpawned = new List<Person>();
    /// <summary>
    /// Tween direction: true moves the music source toward the listener, false moves it back to the
    /// island; DisableLoot sets it to false.
    /// </summary>
    bool toListener = true;

    // tween
    private AudioLowPassFilter lowPassFilter;
    private Transform listenerTransform;
    bool  isTweening ;
     float tweenDuration ;
     float tweenTimer ;
    private int characterValue;

    //action List
    List<(float, Action)> undockActions = new List<(float, Action)>(8);
    /// <summary>
    /// Previous scaled low-band level; SpecturmUpdate overwrites it on every call, so jumps fire
    /// only when the value rises.
    /// </summary>
    private float prefiosval = 0.5f;
    /// <summary>
    /// Minimum scaled level (band 0 times 2.5) that makes people jump.
    /// </summary>
    private float threshold = 0.95f;
    /// <summary>
    /// Set by either Init overload; any later Init call does nothing.
    /// </summary>
    private bool initDone;
    public int DockDuration;
    private float[] _spectrum;
    public bool hasMusic;
    private int currentLevel;

    void Awake()
    {
        gate = GetComponentInChildren<SecurityGate>();
        hut = GetComponentInChildren<FoodHut>();

        PlayerTag = GetComponentInChildren<PlayerTag>();
        PlayerTag.SetEmpty();
        IslandIndicatiors.SetTarget();
        PlayerTag.Hide();
        // characterValue depends on the current quality level and sets how many loot people one
        // spawned Person stands for.
        characterValue = Settings.Quality.GetIslandCharacterValue((QualityLevel)QualitySettings.GetQualityLevel());
    }
    void SpecturmUpdate()
    {
        // Reads 64 spectrum bands of what the AudioListener hears on channel 0 and uses only the
        // lowest band, scaled by 2.5.
        _spectrum = new float[64];
        AudioListener.GetSpectrumData(_spectrum, 0, FFTWindow.Rectangular);
        var spec = _spectrum[0]*2.5f;
        // Example: a previous value of 0.5 and a new value of 1.0 make everyone jump; a following
        // 1.0 does not, since it is no greater than the stored value.
        if(spec > prefiosval && spec> threshold)
        {
            prefiosval = spec;
            peopleSpawned.ForEach(p => p.jump());
        }
        else
        {
            prefiosval = spec;
        }
    }

    public void Init(Island island)
    {
        if (!initDone)
        {
            // Plain Init keeps no gate or hut; once they are destroyed the fields compare equal to
            // null, and the null checks elsewhere rely on that.
            Destroy(hut.gameObject);
            Destroy(gate.gameObject);
            _island = island;
            initDone = true;
        }
    }
    public void OnDestroy()
    {
        if(hut!= null) Destroy(hut.gameObject);
        if(gate!=null) Destroy(gate.gameObject);
    }
    internal void Release()
    {
        // Unparents the gate and hut so they no longer follow this transform; OnDestroy still
        // destroys them while the fields are set.
        if(hut!=null) hut.transform.parent = null;
        if(gate != null) gate.transform.parent = null;
    }

    public void Init(Island island, Player details)
    {
        if (!initDone)
        {
            gate.SetShirt(island);
            hut.SetShirt(island);

            _island = island;

            //if is player
            if (details.Boat.controller is BoatClicker)
            {
                // Player island only: a Cinemachine camera placed behind and above the island and
                // looking at it, kept inactive until OnPlayerArival.
                LootCam = new GameObject("Cam", new Type[] { typeof(CinemachineVirtualCamera) });
                LootCam.transform.parent = transform;
                LootCam.transform.localPosition = new Vector3(-2, 5, -6);
                CinemachineVirtualCamera cv = LootCam.GetComponent<CinemachineVirtualCamera>();
                cv.transform.LookAt(transform);
                cv.m_LookAt = transform;

                LootCam.SetActive(false);
                IslandIndicatiors.SetHome();
                PlayerTag.SetPlayer(details, true);

                // Music plays from a child AudioSource at the island centre; FixedUpdate later
                // slides this child between the island and the listener.
                AudioPlayer = new GameObject();
                AudioPlayer.transform.parent = transform;
                AudioPlayer.transform.localPosition = Vector3.zero;
                ac = AudioPlayer.AddComponent<AudioSource>();
                lowPassFilter = AudioPlayer.AddComponent<AudioLowPassFilter>();

                ac.clip = island.Clip;
                ac.loop = true;
                // Music starts only when the Audio preference is 1; otherwise the clip is assigned
                // but not played.
                if( PlayerPrefs.GetInt("Audio") == 1)
                {
                    ac.Play();
                    ac.volume = 0.4f;
                }

                // The tween's endpoint is the player boat, which also receives the AudioListener
                // added below.
                listenerTransform = island.playerDetails.Boat.transform;
                hasMusic = true;
                details.Boat.gameObject.AddComponent<AudioListener>();
                // The cutoff curve keys fall from 0.25 to 0 within the first tenth of the curve's
                // range and stay at 0 to its end.
                lowPassFilter.customCutoffCurve = new AnimationCurve()
                {
                    keys = new Keyframe[]
                    {
                        new Keyframe(0, .25f),
                        new Keyframe(.02f, 0.025f),
                        new Keyframe(.05f, 0.01f),
                        new Keyframe(.1f, 0f),
                        new Keyframe(1f, 0f),
                    }
                };
            }
            else
            {
                // Non-player owners get a target indicator and lose their gate and hut, so the
                // docking code later finds both null.
                IslandIndicatiors.SetTarget();
                PlayerTag.SetPlayer(details, false);
                Destroy(hut.gameObject);
                Destroy(gate.gameObject);
            }
            initDone = true;
        }
        
    }

    internal void StopMusic()
    {
        // ac is created only in the player branch of Init(Island, Player); on other islands it is
        // null.
        ac.Stop();
    }

    internal void PrepHouseing()
    {
        // Keeps the four houses from GetRandom(4) active and deactivates the rest; SetIslandLevel
        // changes only these.
        usedHouses = houses.GetRandom(4);
        houses.ForEach(item => item.gameObject.SetActive(usedHouses.Contains(item)));
        IslandIndicatiors.SetTarget();

    }

    public void OnBecameInvisible()
    {
        // Hidden stops each Person's wandering in its FixedUpdate while this object's renderer is
        // off screen.
        peopleSpawned.ForEach(item => item.Hidden = true);
    }

    public void OnBecameVisible()
    {
        peopleSpawned.ForEach(item => item.Hidden = false);
    }

    void FixedUpdate()
    {
        if (hasMusic)
        {
            SpecturmUpdate();
            if(isTweening)
            {
                // Example: with tweenDuration 1 and a fixed step of 0.02, the timer moves 0.02 per
                // call, so the glide takes 50 steps; the clamp then holds it at 0 or 1.
                if (toListener) tweenTimer += Time.fixedDeltaTime / tweenDuration;
                else tweenTimer -= Time.fixedDeltaTime / tweenDuration;

                tweenTimer = Mathf.Clamp01(tweenTimer);
                // Slerp between the island and listener positions places the music source along
                // the way as the timer moves.
                AudioPlayer.transform.position = Vector3.Slerp(transform.position, listenerTransform.position, tweenTimer);
            }
            
        }
        if(undockActions.Count != 0)
        {
            // Deadlines are absolute Time.timeSinceLevelLoad values; each due action runs once,
            // then the same test with the same time removes it, and actions not yet due wait for a
            // later frame.
            var time = Time.timeSinceLevelLoad;
            undockActions.ForEach(undockAction =>
            {
                if (undockAction.Item1 < time)
                {
                    undockAction.Item2();
                }
            });
            undockActions.RemoveAll(undockAction => undockAction.Item1 < time);
        }
    }

    public void SetVisuals(Loot loot)
    {
        // Null loot leaves both the people and the level unchanged.
        if (loot == null) return;
        // Integer division: 23 people with characterValue 5 gives 4 characters; a characterValue
        // of zero would throw.
        int characters = loot.people / characterValue;
        if(characters > peopleSpawned.Count)
        {
            for(int i = characters - peopleSpawned.Count, x = 0; x < i; x++)
            {
                // The pool may return null; that character is then skipped, and the count stays
                // short until the next call.
                var person = Pool.Instance.GetPerson();
                if (person != null)
                {
                    person.SpawnOnHomeIsland(_island);
                    peopleSpawned.Add(person);
                }
            }
        }
        else
        {
            for (int i = peopleSpawned.Count - characters,x=0; x < i; x++)
            {
                // Shrinking returns the oldest spawned people first.
                Pool.Instance.StorePerson(peopleSpawned[0]);
                peopleSpawned.RemoveAt(0);
            }
        }

        SetLevelByLoot(loot);
    }

    void SetLevelByLoot(Loot l)
    {
        var newlevel = ScriptableSettingsContainer.instance.islandLevels.GetPersonLevel(l.people, l.food);
        // House levels change only when the computed level differs from the stored one.
        if (newlevel != currentLevel) SetIslandLevel(newlevel);

    }
    public void  SetIslandLevel(int newlevel)
    {
        currentLevel = newlevel;

        if(usedHouses != null)
        {
            for (int i = 0; i < usedHouses.Count; i++)
            {
                // Example with four houses: level 1 gives house 0 level 3 and the others 0; house
                // 1 first rises above 0 at level 3 (2+3-4=1), so each later house needs four more
                // levels.
                usedHouses[i].setLevel(Mathf.Clamp(2 + newlevel -i * usedHouses.Count , 0, 3));
            }
        }
        
    }

    public void OnPlayerArival()
    {
        // Starts the one-second glide of the music source toward the listener; BringLoot schedules
        // its end.
        isTweening = true;
        toListener = true;
        tweenDuration = 1;
        // With the movement camera enabled, this needs LootCam, which only the player island has;
        // otherwise the main camera zooms to the island.
        if (ScriptableSettingsContainer.instance.EnableMovementCam == true)
            LootCam.gameObject.SetActive(true);
        else
            MainCamSystem.instance.Zoom = _island.transform;
        if (_island.visuals.PlayerTag != null)
            _island.visuals.PlayerTag.Hide();
    }

    public void OnPlayerLeave()
    {
        // If the movement camera is enabled but LootCam is null, the main camera zoom is stopped
        // instead.
        if (ScriptableSettingsContainer.instance.EnableMovementCam == true && LootCam != null)
            LootCam.gameObject.SetActive(false);
        else
            MainCamSystem.instance.StopZoom();
        if (_island.visuals.PlayerTag != null)
            _island.visuals.PlayerTag.Show();
    }

    internal void BringLoot(Boat boat, Action stopDocking )
    {
        OnPlayerArival();
        // The gate and hut react only when the boat carries people or food and they still exist on
        // this island.
        if (boat.Inventory.people > 0 && gate != null)
            gate.SetEnable();
        if (boat.Inventory.food > 0 && hut != null)
            hut.SetEnable();

        // Example with dockTime 3 at time 10: OnPlayerLeave runs at 12.75, stopDocking and
        // DisableLoot at 13, and tweening ends at 14; actions due at the same time run in the
        // order they were queued.
        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime, stopDocking);

        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime - 0.25f, OnPlayerLeave);

        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime , DisableLoot);
        // Tweening continues tweenDuration past undocking so the sound source can glide back to the
        // island.
        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime + tweenDuration, () => isTweening = false);
    }
    void DisableLoot()
    {
        // Reverses the tween, so the music source glides back to the island until tweening is
        // switched off.
        toListener = false;
        if (gate != null)
            gate.SetDisable();
        if (hut != null)
            hut.SetDisable();
    }
    internal void DockDelay(Boat boat, Action stopDocking)
    {
        // Schedules stopDocking dockTime seconds from now.
        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime, stopDocking);
    }
    void DockDelay(float regainControl, Action stopDocking)
    {
        // Each queue entry pairs an absolute Time.timeSinceLevelLoad deadline with its action;
        // FixedUpdate runs the action once that time has passed.
        undockActions.Add((regainControl, stopDocking));
    }

    internal void TakeLoot(Boat boat, Action stopDocking)
    {
        // Unlike BringLoot, this starts no arrival camera or tween, but OnPlayerLeave is still
        // queued and will show the tag and either turn off LootCam or stop the zoom.
        if (_island.visuals.PlayerTag != null)
            _island.visuals.PlayerTag.Hide();
        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime, stopDocking);

        // The dock nearest the boat plays its animation and gets a swimmer for one second longer
        // than the dock time; the animation is stopped at dockTime.
        Dock AimDock = _island.GetNearestFreeDock(boat.transform.position); 
        AimDock.EnableAnim();
        AimDock.SetSwimmer(boat.transform, boat.stats.dockTime + 1);



        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime - 0.25f, OnPlayerLeave);
        DockDelay(Time.timeSinceLevelLoad + boat.stats.dockTime, AimDock.DisableAnim);
    }
}
