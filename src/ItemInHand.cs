/*
 * Moves the held item through a swing while the hand's animator is in its hitting state, and puts
 * it back in its resting pose otherwise. Start records the resting local pose and collects eight
 * waypoints found by name, paired with eight fixed z-angles. Each frame maps the state's progress
 * to a waypoint index and eases toward it. The flipped value mirrors x and z through UnityHelper.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInHand : MonoBehaviour
{
    public float speed = 0.1f;
    private Vector3 actualRot = Vector3.zero;
    Animator handAnimator;
    public float flipped = 1;

    List<Vector3> positions;
    List<Vector3> rotations;
    Vector3 originalRotation;
    Vector3 originalPosition;

    // Start is called before the first frame update
    void Start()
    {
        originalPosition = transform.localPosition;
        originalRotation = transform.localRotation.eulerAngles;
        positions = new List<Vector3>();
        rotations = new List<Vector3>();
        // Angles are stepped on this stored vector, because reading them back from the quaternion
        // would give values in 0 to 360, such as 260 for -100.
        actualRot = transform.rotation.eulerAngles;

        positions.Add(GameObject.Find("AnimationWaypoint1").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint2").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint3").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint4").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint5").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint6").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint7").transform.localPosition);
        positions.Add(GameObject.Find("AnimationWaypoint8").transform.localPosition);

        rotations.Add(new Vector3(0, 0, -100));
        rotations.Add(new Vector3(0, 0, -70));
        rotations.Add(new Vector3(0, 0, -60));
        rotations.Add(new Vector3(0, 0, -50));
        rotations.Add(new Vector3(0, 0, -40));
        rotations.Add(new Vector3(0, 0, -30));
        rotations.Add(new Vector3(0, 0, -20));
        rotations.Add(new Vector3(0, 0, -10));

        handAnimator = GameObject.Find("Hand").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(handAnimator.GetCurrentAnimatorStateInfo(0).IsName("HandHitting"))
        {
            float animationProgressNormalized = handAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            animationProgressNormalized -= Mathf.Floor(animationProgressNormalized);
            // Only the fractional progress is used. The index counts down from 7: progress 0 gives
            // index 7 (waypoint 8, -10 degrees), and 0.5 gives 7 - 4 = 3. The swing runs toward
            // waypoint 1 at -100 degrees.
            int PosIndex = 7 - Mathf.RoundToInt(animationProgressNormalized * 7);
            // Position moves at most speed units per frame, and the angle at most 10 degrees.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, UnityHelper.flipX(positions[PosIndex], flipped), speed);
            actualRot = Vector3.MoveTowards(actualRot, UnityHelper.flipZ(rotations[PosIndex], flipped), 10);
            transform.localRotation = Quaternion.Euler(actualRot);
        }
        else
        {
            // Outside the hitting state the pose is set directly each frame, with no easing.
            transform.localPosition = UnityHelper.flipX(originalPosition, flipped);
            transform.localRotation = Quaternion.Euler(UnityHelper.flipZ(originalRotation, flipped));
        }
    }
}
