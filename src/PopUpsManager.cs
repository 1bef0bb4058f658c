/*
 * Keeps one popup template per EPopUp_Type and a stack of opened popup instances. Awake registers
 * the container's children first and then Resources assets for types still missing, so scene
 * children take precedence over assets. Show clones the template under the container, pushes it
 * and orders siblings by opening order; CloseTop and CloseAll pop from the end and hide. Get
 * returns the instance stored in Awake and is null before it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PopUpsManager : MonoBehaviour
{
    private static PopUpsManager instance;

    [SerializeField] GameObject container;
    [SerializeField] List<APopUp> prefabsPopUps;

    public Dictionary<EPopUp_Type, APopUp> popUpsByType;
    List<APopUp> openedPopUps;


    public static PopUpsManager Get()
    {
        return instance;
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
        openedPopUps = new List<APopUp>();

        popUpsByType = new Dictionary<EPopUp_Type, APopUp>();
        for (int i = 0; i < container.transform.childCount; i++)
        {
            APopUp popUba = container.transform.GetChild(i).GetComponent<APopUp>();
            if (popUba == null)
            {
                continue;
            }

            // Only the first child of each type is kept, and later duplicates are skipped without
            // error.
            if (popUpsByType.ContainsKey(popUba.Type))
            {
                continue;
            }

            popUpsByType.Add(popUba.Type, popUba);
        }

        LoadPrefabs();

        CloseAll();
    }

    private void LoadPrefabs()
    {
        // An empty path loads every APopUp found in all Resources folders.
        APopUp[] popUps = Resources.LoadAll<APopUp>("");
        foreach (var popUp in popUps)
        {
            if (!popUpsByType.ContainsKey(popUp.Type))
            {
                popUpsByType.Add(popUp.Type, popUp);
            }
        }
    }

    public void Show(EPopUp_Type type)
    {
        Show(type, new Dictionary<string, object>());
    }

    public void Show(EPopUp_Type type, Dictionary<string, object> data)
    {
        // Destroyed popups compare equal to null under Unity's equality, so instances that closed
        // themselves through OnClose, bypassing CloseTop, are dropped here before the new one is
        // added.
        this.openedPopUps = this.openedPopUps.Where(p => p != null).ToList();

        container.SetActive(true);

        APopUp prefab = null;

        if (popUpsByType.ContainsKey(type))
        {
            prefab = popUpsByType[type];
        }
        else
        {
            throw new System.Exception("[PopUpsManager] PopUp Type not found = " + type.ToString());
        }

        // Show displays a clone, not the registered template itself.
        APopUp popUpInstance = Instantiate(prefab, container.transform);
        openedPopUps.Add(popUpInstance);
        this.SortPopups();
        popUpInstance.Show(data);
    }

    public void CloseTop()
    {
        if (openedPopUps.Count == 0)
        {
            return;
        }

        var popUp = openedPopUps.Last();
        popUp.Hide();
        // The popup leaves the list right after Hide, while its hide coroutine destroys the object
        // only a frame later.
        openedPopUps.Remove(popUp);
    }

    public void CloseAll()
    {
        // The loop ends because each CloseTop removes one entry.
        while (this.openedPopUps.Count > 0)
        {
            this.CloseTop();
        }
    }

    private void SortPopups()
    {
        for (int i = 0; i < openedPopUps.Count; i++)
        {
            // Sibling index follows list position, so a later-opened popup comes after earlier
            // ones in the hierarchy and, in Unity UI, draws over them.
            openedPopUps[i].transform.SetSiblingIndex(i);
        }
    }
}
