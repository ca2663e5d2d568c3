/*
 * Moves the camera up and down with a target, keeping its starting height gap minus offsetY, while
 * its x stays where it is.
 */
using UnityEngine;

public class CamaraFollow : MonoBehaviour
{
    public GameObject WhatToFollow;
    public float offsetY;
    private float initialOffset;
    Vector2 position;
    // Start is called before the first frame update
    void Start()
    {
        initialOffset = transform.position.y - WhatToFollow.transform.position.y;
    }
    /// <summary>
    /// Runs after Update, so the target has already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        position = WhatToFollow.transform.position;
        gameObject.transform.position = new Vector2(transform.position.x,position.y + initialOffset - offsetY);
    }
}
