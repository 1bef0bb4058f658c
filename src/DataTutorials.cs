/*
 * Serializable tutorial records, each with an ID, lines of text and an avatar ID. The container
 * and the shown flag stay runtime-only.
 */
using System;
using UnityEngine;

[Serializable]
public class OneDataTutorial
{
    public string ID;

    public string[] Lines;

    public string AvatarID;

    [NonSerialized] public GameObject GameObjectContainer;

    [NonSerialized] public bool AlreadyShown;
}

[Serializable]
public class DataTutorials {
    
    public OneDataTutorial[] allTutorials;
}
