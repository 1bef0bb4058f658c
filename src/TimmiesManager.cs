/*
 * Owns the tap-driven host actor and the auto-launch actors found in the scene, drives them each
 * frame and sums their damage into a damage-per-second figure. Initialize must run first: it finds
 * and orders the actors, builds the settings lookup, subscribes to unlock events and initializes
 * actors one at a time. Tick, saving, loading and prestige reset then walk the same ordered actor
 * list, so saved entries line up with actors by position. The purchased count is recomputed from
 * controller state on each unlock event and after loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sirenix.OdinInspector;
using TMPro;

public class TimmiesManager : WMonoSingleton<TimmiesManager>, ISaveableRoot, IPrestigeResteable
{
    private AllTimmiesSettings Settings;

    private List<OneTimmyActor> AllTimmyLaunchActors;
    
    [DictionaryDrawerSettings(KeyLabel = "Custom Key Name", ValueLabel = "Custom Value Label")]
    [SerializeField]
    public Dictionary<OneTimmySettings, OneTimmyActor> LaunchTimmyActorsBySettings;
    
    public OneTimmyActor TapHostTimmyActor;

    private int _qtyPurchasedTimmies; 

    public int QtyPurchasedTimmies => _qtyPurchasedTimmies;
    
    private HugeNumber dmgPerSecond;
    
    public HugeNumber DmgPerSecond => dmgPerSecond;

    public bool launchEnabled = true;
    public bool LaunchEnabled
    {
        get => launchEnabled;
        // Pushes the flag to the tap host and to every launch actor, so the setter needs
        // Initialize to have filled both.
        set
        {
            launchEnabled = value;
            TapHostTimmyActor.Controller.LaunchEnabled = value;
            foreach (var timmyActor in AllTimmyLaunchActors)
            {
                timmyActor.Controller.LaunchEnabled = value;
            }
        }
    }
    

    /// <summary>
    /// Launch actors are those whose controller type is the auto-launch kind, sorted by orderId;
    /// the tap host is the first actor with the tap controller type. Dictionary Add throws if two
    /// launch actors share one settings object.
    /// </summary>
    public IEnumerator Initialize(AllTimmiesSettings _settings)
    {
        dmgPerSecond = new HugeNumber();
        Settings = _settings;
        LaunchTimmyActorsBySettings = new Dictionary<OneTimmySettings, OneTimmyActor>();

        Settings.AllTimmySettingses.Sort((a, b) => a.orderId.CompareTo(b.orderId));

        AllTimmyLaunchActors = FindObjectsOfType<OneTimmyActor>().Where(a => a.Settings.ControllerType is OneTimmyController_AutoLaunch).ToList();
        AllTimmyLaunchActors.Sort((a, b) => a.Settings.orderId.CompareTo(b.Settings.orderId));
        AllTimmyLaunchActors.RemoveAll(a => a == null);
        
        
        TapHostTimmyActor = FindObjectsOfType<OneTimmyActor>().Where(a => a.Settings.ControllerType is OneTimmyController_Tap).ToList().First();
        AllTimmyLaunchActors.Remove(TapHostTimmyActor);
        
        

        LaunchTimmyActorsBySettings = new Dictionary<OneTimmySettings, OneTimmyActor>();
        foreach (var timmyActor in AllTimmyLaunchActors)
        {
            LaunchTimmyActorsBySettings.Add(timmyActor.Settings, timmyActor);
        }

        foreach (var timmyActor in AllTimmyLaunchActors)
        {
            LaunchTimmyActorsBySettings[timmyActor.Settings] = timmyActor;
        }

        _qtyPurchasedTimmies = 0;
        
        GameEvents.TimmyUnlocked.AddListener(OnTimmyUnlocked);
        
        TapHostTimmyActor.Initialize();
        foreach (var oneLaunchTimmyActor in AllTimmyLaunchActors)
        {
            oneLaunchTimmyActor.Initialize();
            
            // Waits frame by frame until this actor's damage value exists before starting the next
            // one, so SetInited runs only after every launch actor has a damage value.
            yield return new WaitUntil(() => oneLaunchTimmyActor.Controller.CurrentValues.Damage != null);
        }
        
        SetInited();
    }

    public void OnTimmyUnlocked(OneTimmyController unlockedTimmyController)
    {
        CalculateUnlockedTimmies();
    }

    /// <summary>
    /// The tap host is ticked but its damage is never added; only launch actors count. For example,
    /// launch damages 3, 5 and one still null give 8 per second.
    /// </summary>
    public void Tick()
    {

        var newDmgPerSecond = HugeNumber.Zero();
        
        TapHostTimmyActor.Controller.Tick(Time.deltaTime);
        
        short discoveredTimmies = 0;
        
        foreach (var at in AllTimmyLaunchActors)
        {
            
            at.Controller.Tick(Time.deltaTime);

            if (at.Controller.IsDiscovered)
                discoveredTimmies++;

            if (at.Controller.CurrentValues.Damage != null)
                newDmgPerSecond += at.Controller.CurrentValues.Damage;
        }
        
        // The field is not reassigned, so the object returned by DmgPerSecond stays the same
        // instance between ticks.
        dmgPerSecond.CopyFrom(newDmgPerSecond);
        
        StatsContainer.Get().DiscoveredTimmies = discoveredTimmies;
    }

    /// <summary>
    /// Autos follow the orderId order of AllTimmyLaunchActors, which is the order
    /// LoadFromJSONString relies on to match entries back to actors.
    /// </summary>
    public object GetSaveObject()
    {
        List<OneTimmySaveObject> autosSavables = AllTimmyLaunchActors.Select(at => at.Controller.GetSaveObject() as OneTimmySaveObject).ToList();
        return new TimmiesManagerSaveObject()
        {
            HostTap = TapHostTimmyActor.Controller.GetSaveObject() as OneTimmySaveObject,
            Autos =  autosSavables
        };
    }

    public void LoadFromJSONString(string saveString)
    {
        var temp = JsonUtility.FromJson<TimmiesManagerSaveObject>(saveString);
        TapHostTimmyActor.Controller.LoadFromSavableObject(temp.HostTap);
        var counter = 0;
        foreach (var at in AllTimmyLaunchActors)
        {
            // Saved entries are matched to actors by position; actors past the saved entries (added
            // after the save was made) keep their fresh state.
            if (counter >= temp.Autos.Count) break;
            at.Controller.LoadFromSavableObject(temp.Autos[counter]);
            counter++;
        }
        CalculateUnlockedTimmies();
    }

    /// <summary>
    /// Counts only purchased launch actors; the tap host is never included.
    /// </summary>
    private void CalculateUnlockedTimmies()
    {
        _qtyPurchasedTimmies = 0;
        foreach (var at in AllTimmyLaunchActors)
        {
            if (at.Controller.IsPurchased)
                _qtyPurchasedTimmies++;
        }
    }

    /// <summary>
    /// Resets controllers only; the purchased count is not recomputed here.
    /// </summary>
    public void ResetForPrestige()
    {
        TapHostTimmyActor.Controller.ResetForPrestige();
        foreach (var t in AllTimmyLaunchActors)
        {
            t.Controller.ResetForPrestige();
        }
    }
}
