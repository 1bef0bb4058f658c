/*
 * Each frame writes the linked timmy's level, formatted with ToString(2), to a TextMeshPro label.
 */
using UnityEngine;
using TMPro;

public class OneTimmy_TextLevel : MonoBehaviour
{
    [SerializeField]
    private OneTimmyActor Actor;

    public TextMeshPro txt_Level;

    void Update()
    {
        txt_Level.text = Actor.Controller.CurrentValues.Level.ToString(2);
    }
}
