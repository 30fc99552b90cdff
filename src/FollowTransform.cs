/*
 * Each frame copies the target's position onto this object and, when faceForward is set, its
 * forward direction too, so the object tracks the target rigidly.
 */
using System;
using UnityEngine;


[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;

    public virtual void Start()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        thisTransform.position = this.targetTransform.position;
        if (faceForward)
        {
            thisTransform.forward = this.targetTransform.forward;
        }
    }
}
