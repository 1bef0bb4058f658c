/*
 * Serializable save record holding two lists: string IDs and integer quantities.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WorldsManagerSaveObject : SavableObject
{
    public List<string> IDs;
    public List<int> Qtys;
}
