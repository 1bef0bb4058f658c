/*
 * Holds one achievement's definition as read by JsonUtility from short serialized fields.
 * Initialize fills in the derived values: the achievement type, an additive flag and the goals as
 * HugeNumber values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct OneAchievementData
{
    [SerializeField] private string i;
    [SerializeField] private string t;
    private EAchievementType achType;
    [SerializeField] private int ad;
    private bool isAdditive;
    
    [SerializeField] private string[] g;
    public List<HugeNumber> Goals;
    
    [SerializeField] private double[] d;

    [SerializeField] private string des;

    
    public string ID => i;
    public EAchievementType AchievementType => achType;

    public bool IsAdditive => isAdditive;
    public double[] Diamonds => d;
    public string Description => des;
    

    public void Initialize()
    {
        // The parse is case-insensitive, and an unknown name throws ArgumentException.
        achType = (EAchievementType)Enum.Parse(typeof(EAchievementType), t, true);
        
        isAdditive = ad == 1;
        
        Goals = new List<HugeNumber>();
        foreach (var goalString in g)
        {
            HugeNumber toAdd = null;
            double value = 0;
            // Plain numbers go through double; anything else is handed to HugeNumber's string
            // constructor.
            if (double.TryParse(goalString, out value))
            {
                toAdd = new HugeNumber(value);
            }
            else
            {
                toAdd = new HugeNumber(goalString);
            }
            
            Goals.Add(toAdd);
        }
    }
}
