/*
 * Scene side of one timmy. Initialize creates this actor's own instance of the controller asset
 * from its settings and hands it the actor; from then on the controller drives the actor through
 * Tick and LaunchFood. The container is shown only once the level is above zero, except for tap
 * timmies, which always show it.
 */
using UnityEngine;

public class OneTimmyActor : MonoBehaviour
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    public OneTimmySettings Settings;

    [SerializeField]
    public OneTimmyFoodLauncher FoodLauncher;

    [SerializeField]
    public Animator animator;

    public OneTimmyController Controller;

    public void Initialize()
    {
        Controller = Instantiate(Settings.ControllerType);
        Controller.Initialize(this,Settings);

        if (Controller.CurrentValues.Level.IsZero())
        {
            container.SetActive(false);
        }
    }

    public void Buy()
    {
        Controller.Buy();
    }

    public void Tick(float deltaTime)
    {
        var activate = Controller.CurrentValues.Level.BiggerThan(0) || Settings.ControllerType is OneTimmyController_Tap;
        container.SetActive(activate);
    }

    public void LaunchFood(HugeNumber power, bool isCritical = false)
    {
        FoodLauncher.LaunchFood(power, isCritical);

        if (animator != null)
        {
            animator.Play("Launch");
        }
    }
}
