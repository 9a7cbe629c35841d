using UnityEngine;

/// <summary>
/// A creature that MakePositions spawns. While its AI is started, or its state is run as a flying
/// area sets it, it walks through cc towards one of wantPositions, picks another at random once
/// within wantDistance, and turns to face its way.
/// </summary>
public class DinosaurAINpc : AiBase
{
    void Update()
    {
        float nowSpeed = 0;
        if ((isStartAI || state == DinosaurStates.run) && wantPositions.Count > 0)
        {
            // Distances are taken level, so a waypoint's height never keeps it out of reach.
            if (wantPositon == null || Flat(wantPositon.position - transform.position).magnitude < wantDistance)
            {
                wantPositon = wantPositions[Random.Range(0, wantPositions.Count)];
            }
            direction = Flat(wantPositon.position - transform.position);
            nowSpeed = state == DinosaurStates.run ? speed * speedScale : speed;
            cc.Move(direction.normalized * nowSpeed * Time.deltaTime);
        }
        animatorTest(nowSpeed, direction);
    }

    Vector3 Flat(Vector3 v)
    {
        v.y = 0;
        return v;
    }

    /// <summary>
    /// VerticalValue is the forward speed and HorizontalValue the turn still to make (-1 left,
    /// 1 right); both go to the animator's parameters of those names. The body turns 100 degrees a
    /// second towards the direction.
    /// </summary>
    public override void animatorTest(float speed, Vector3 direction)
    {
        VerticalValue = speed;
        HorizontalValue = 0;
        if (speed > 0 && direction != Vector3.zero)
        {
            HorizontalValue = Vector3.Dot(transform.right, direction.normalized);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), 100 * Time.deltaTime);
        }
        animator.SetFloat("VerticalValue", VerticalValue);
        animator.SetFloat("HorizontalValue", HorizontalValue);
    }
}
