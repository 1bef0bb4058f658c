/*
 * Unlock data keyed by world number. UnlocksSetup assets list groups of unlocks per world. The
 * lazily created UnlocksManager singleton loads the first such asset under Resources/Unlocks on
 * Initialize and indexes it by WorldNumber. Initialize must run before any lookup, because the
 * dictionary is null until then.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OneUnlockElement
{
    public int WorldNumber;
    public List<AUnlockObject> unlockObjects;
}

[CreateAssetMenu(fileName = "UnlocksSetup", menuName = "Obremex/UnlocksSetup", order = 1)]
public class UnlocksSetup : ScriptableObject
{
    public List<OneUnlockElement> UnlocksByWorldNumber = new List<OneUnlockElement>();
}

public class UnlocksManager
{
    public int AudienceSlots = 1;

    static UnlocksManager instance;

    Dictionary<int, OneUnlockElement> unlocksByWorldNumber;

    public static UnlocksManager Get()
    {
        if(instance == null)
        {
            instance = new UnlocksManager();
        }
        return instance;
    }

    public void Initialize()
    {
        unlocksByWorldNumber = new Dictionary<int, OneUnlockElement>();

        // Uses only the first asset found; when no asset is present, indexing the empty array
        // throws.
        UnlocksSetup unlocksSetup = Resources.LoadAll<UnlocksSetup>("Unlocks/")[0];
        // Dictionary.Add throws on a repeated WorldNumber, so each world can appear only once in
        // the setup.
        unlocksSetup.UnlocksByWorldNumber.ForEach(unlock => unlocksByWorldNumber.Add(unlock.WorldNumber, unlock));
    }

    public OneUnlockElement GetUnlocksForWorldNumber(int worldNumber)
    {
        // A world number with no entry throws KeyNotFoundException.
        return unlocksByWorldNumber[worldNumber];
    }

    public void DoWorldUnlock(int worldNumber)
    {
        unlocksByWorldNumber[worldNumber].unlockObjects.ForEach(unlock =>
        {

        });
    }
}
