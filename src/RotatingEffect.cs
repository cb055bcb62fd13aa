/*
 * Aims for 720 degrees spread over the duration, ends early by setting duration to -1 once
 * Balthazar is grounded or hanging, and onEnd resets the local rotation to zero.
 */
using UnityEngine;

/// <summary>
/// Spins the object in a random direction until it lands or hangs.
/// </summary>
public class RotatingEffect : Effect
{
    float rotationSpeed;
    float sumChange;
    float momentaryRotationSpeed;
    float direction = 1;
    float degrees = 720;
    BalthazarController b;
    public RotatingEffect(float time, BalthazarController b)
    {
        this.setDuration(time);
        this.rotationSpeed = this.degrees / time;
        // The int overload of Random.Range returns -1 or 0, and Mathf.Sign(0) is 1, so the
        // direction is -1 or 1.
        direction = Mathf.Sign(Random.Range(-1, 1));
        this.b = b;
    }
    public override void onDuration()
    {
        if (sumChange < degrees)
        {
            // Each call adds rotationSpeed scaled by frame time over startDuration; adding stops
            // once the total reaches 720, so the last step can overshoot slightly.
            momentaryRotationSpeed = rotationSpeed * (Time.deltaTime / startDuration);
            sumChange += momentaryRotationSpeed;
            m.transform.Rotate(new Vector3(0, 0, momentaryRotationSpeed * direction));
        }

        if (b.grounded || b.hanging)
        {
            duration = -1;
        }

    }

    public override void onEnd()
    {
        m.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
    public override string getID()
    {
        return "RotationEffect";
    } 
}
