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
    /// Indexes the lowest image; rightIndex indexes the highest. ScrollLeft and ScrollRight keep
    /// both pointing at the two ends.
    /// </summary>
    private int leftIndex;
    private int rightIndex;
    private float lastCameraY;
    private float cameraDelta;
    private void Start()
    {
        lastCameraY = Camera.position.y;
        leftIndex = 0;
        rightIndex = images.Length - 1;

    }
    private void LateUpdate()
    {
        /* We need to detele the diference between what the cam moves and 
         * current position, for know how much much move the background
         * and the multiply it for separate move from player position
         */

        cameraDelta = (Camera.position.y - lastCameraY);
        // Moves by the camera's movement times ParallaxSpeed. With ParallaxSpeed 0.5, a camera
        // rise of 2 moves the background up 1.
        transform.position += new Vector3(0, (cameraDelta * ParallaxSpeed), 0);

        // Stored only after the delta is taken, so each frame measures just that frame's movement.
        lastCameraY = Camera.position.y;

        if (Camera.position.y < images[leftIndex].position.y + viewzone)
            ScrollLeft();
        if (Camera.position.y > images[rightIndex].position.y - viewzone)
            ScrollRight();

    }

    private void ScrollLeft()
    {
        // Puts the highest image one backgroundSize below the lowest, which makes it the new
        // lowest.
        images[rightIndex].position = new Vector3(images[rightIndex].position.x, images[leftIndex].position.y - backgroundSize, images[rightIndex].position.z);
        leftIndex = rightIndex;
        rightIndex--;
        if (rightIndex < 0)
            rightIndex = images.Length - 1;

    }

    private void ScrollRight()
    {
        // Puts the lowest image one backgroundSize above the highest, which makes it the new
        // highest.
        images[leftIndex].position = new Vector3(images[leftIndex].position.x, images[rightIndex].position.y + backgroundSize, images[leftIndex].position.z);
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex == images.Length)
            leftIndex = 0;

    }
}
