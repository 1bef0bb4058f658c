/*
 * A tappable dambo that patrols between two limit transforms until it is tapped. Initialize stores
 * the limits and hides the object. StartMovement shows it at a random limit, heading toward the
 * other, and registers it with TapManager. OnTap hides it, unregisters it and reports its position
 * through OnTapped.
 */
using System;

using UnityEngine;
using Random = System.Random;

public class OneDambo : MonoBehaviour, ITappable
{
    public float MovementSpeed = .3f;
    public SpriteRenderer sprite;

    public readonly UnityEventVector3 OnTapped = new UnityEventVector3();
    
    
    //State vars
    private Transform tLimitLeft,tLimitRight;
    private Vector3 targetPosition;
    private new Collider collider;
    private bool movingRight;
    public void Initialize(Transform tLeft ,Transform tRight)
    {
        collider = GetComponent<Collider>();
        tLimitLeft = tLeft;
        tLimitRight = tRight;
        gameObject.SetActive(false);
    }

    public void StartMovement()
    {
        gameObject.SetActive(true);
        
        // Each direction has an even chance, because the integer Range(0, 2) returns 0 or 1.
        var goRight = UnityEngine.Random.Range(0, 2) == 0;
        movingRight = goRight;
        
        transform.position = goRight ? tLimitLeft.position : tLimitRight.position;
        targetPosition = !goRight ? tLimitLeft.position : tLimitRight.position;
        sprite.flipX = !goRight;
        
        collider.enabled = true;
        TapManager.Get().AddTrackTappable(this);
    }

    public void OnTap()
    {
        collider.enabled = false;
        gameObject.SetActive(false);
        TapManager.Get().RemoveTrackTappable(this);
        // The position reported is the dambo's position with z reduced by 0.01.
        OnTapped.Invoke(transform.position - new Vector3(0f,0f,.01f));
        
    }


    private void Update()
    {
        // Movement is a fixed step per frame, not scaled by frame time.
        var finalSpeed = movingRight? MovementSpeed : -MovementSpeed;
        transform.position+=new Vector3(finalSpeed,0f,0f);

        // The dambo turns around once it is within one step of its target. For example, at speed
        // 0.3, a distance of 0.2 triggers the reversal, so it never overshoots by a full step.
        if (Vector3.Distance(transform.position, targetPosition) < Mathf.Abs(finalSpeed))
        {
            movingRight = !movingRight;
            targetPosition = !movingRight ? tLimitLeft.position : tLimitRight.position;
            sprite.flipX = !movingRight;
        }
    }
}
