using UnityEngine;

/// <summary>
/// Recycles the images as a ring so the background never runs out while the camera moves up or
/// down.
/// </summary>
public class ScrollingBackground : MonoBehaviour
{
    private float viewzone = 10;
    public float backgroundSize;
    public Transform Camera;
    public float ParallaxSpeed;
    public Transform[] images;

    /// <summary>
    /// Indexes the lowest image; rightIndeY indexes the highest. ScrollLeft and ScrollRight keep
    /// both pointing at the two ends.
    /// </summary>
    private int leftIndeY;
    private int rightIndeY;
    private float lastCameraY;
    private float delay;
    private void Start()
    {
        lastCameraY = Camera.transform.position.y;
        leftIndeY = 0;
        rightIndeY = images.Length - 1;

    }
    private void LateUpdate()
    {
        /* We need to detele the diference between what the cam moves and 
         * current position, for know how much much move the background
         * and the multiply it for separate move from player position
         */

        delay = (Camera.position.y - lastCameraY);
        // Moves by the camera's movement times ParallaxSpeed. With ParallaxSpeed 0.5, a camera
        // rise of 2 moves the background up 1.
        transform.position += new Vector3(0, (delay * ParallaxSpeed), 0);

        // Stored only after the delta is taken, so each frame measures just that frame's movement.
        lastCameraY = Camera.position.y;

        if (Camera.position.y < images[leftIndeY].position.y + viewzone)
            ScrollLeft();
        if (Camera.position.y > images[rightIndeY].position.y - viewzone)
            ScrollRight();

    }

    private void ScrollLeft()
    {
        // Puts the highest image one backgroundSize below the lowest, which makes it the new
        // lowest.
        images[rightIndeY].position = new Vector3(images[rightIndeY].position.x, images[leftIndeY].position.y - backgroundSize, images[rightIndeY].position.z);
        leftIndeY = rightIndeY;
        rightIndeY--;
        if (rightIndeY < 0)
            rightIndeY = images.Length - 1;

    }

    private void ScrollRight()
    {
        // Puts the lowest image one backgroundSize above the highest, which makes it the new
        // highest.
        images[leftIndeY].position = new Vector3(images[leftIndeY].position.x, images[rightIndeY].position.y + backgroundSize, images[leftIndeY].position.z);
        rightIndeY = leftIndeY;
        leftIndeY++;
        if (leftIndeY == images.Length)
            leftIndeY = 0;

    }
}
