/*
 * Turns a card half a turn about its vertical axis, one step a frame in a coroutine. interactable
 * stays false from a flip until ResetRotation puts back the rotation taken at Start.
 */
using System.Collections;
using UnityEngine;

public class InteractableMemoryMatch : MonoBehaviour 
{

    private Quaternion p_originalRotation;
    private Quaternion p_targetRotation;
    /// <summary>
    /// In degrees a second: 10 degrees a frame at 0.02 seconds, so a flip takes 18 frames.
    /// </summary>
    private float p_rotateSpeed = 500;
    public bool interactable = true;

    // Use this for initialization
    void Start ()
    {
        p_originalRotation = transform.rotation;
        p_targetRotation = p_originalRotation * Quaternion.AngleAxis(180, Vector3.up);
    }

    IEnumerator FlippingObject()
    {
        // The loop ends only when the rotation equals the target, which RotateTowards returns once
        // the remaining angle fits in one step.
        while (transform.rotation != p_targetRotation)
        {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, p_targetRotation, p_rotateSpeed * Time.deltaTime);
            yield return null;
        }
    }

    public void FlipObject()
    {
        if (interactable)
        {
            p_targetRotation = transform.rotation * Quaternion.AngleAxis(180, Vector3.up);
            interactable = false;
            StartCoroutine(FlippingObject());
        }
    }

    public void ResetRotation()
    {
        interactable = true;
        transform.rotation = p_originalRotation;
    }
}
