using UnityEngine;

public class RelativeMovement : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// How far this object has moved with the target since the last reset.
    /// </summary>
    [HideInInspector]
    public float OffsetPosition;
    private float lastTargetY;

    void Start()
    {
        lastTargetY = target.position.y;
    }

    void FixedUpdate()
    {
        // Moves along y by as much as the target moved since the last step.
        float delta = target.position.y - lastTargetY;
        lastTargetY = target.position.y;
        transform.position += new Vector3(0, delta, 0);
        OffsetPosition += delta;
    }
}
