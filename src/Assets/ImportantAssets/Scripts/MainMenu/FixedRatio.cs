/*
 * Shrinks the camera viewport to a centred area with a width-to-height ratio of 0.5625, adding
 * bars above and below on taller screens and at the sides on wider ones.
 */
using UnityEngine;

public class FixedRatio : MonoBehaviour 
{
    void Start () 
    {
        float with = 0.5625f;
        float currentRatio = (float)Screen.width / Screen.height;
        // For example, 1080 by 2400 gives 0.45 / 0.5625 = 0.8, so the viewport is full width, 0.8
        // high and starts at y 0.1.
        float ratio = currentRatio / with;
        Camera cam = GetComponent<Camera>();
        if (ratio < 1)
        {
            Rect newRect = cam.rect;
            newRect.width = 1;
            newRect.height = ratio;
            newRect.x = 0;
            newRect.y = (1 - ratio) / 2;
            cam.rect = newRect;
        }
        else
        {
            ratio = 1 / ratio;
            Rect newRect = cam.rect;
            newRect.width = ratio;
            newRect.height = 1;
            newRect.x = (1 - ratio) / 2;
            newRect.y = 0;
            cam.rect = newRect;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
