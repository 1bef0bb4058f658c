/*
 * Public reference to a FatClownActor, exposed on this component.
 */
using UnityEngine;

public class FatClownSensor : MonoBehaviour {
    public FatClownActor ClownActor;
}
