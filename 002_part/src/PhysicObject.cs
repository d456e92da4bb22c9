/*
 * Props that rest kinematic at their start pose until something hits them, then move under physics
 * for ten seconds before snapping back. Start records the pose and adds each instance to a shared
 * static list. The contact handlers release the body and schedule Reset2.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhysicObject : Base
{
    Rigidbody rigidbody;
    Vector3 pos;
    Quaternion rot;
    public bool breakable;
    public static List<PhysicObject> physicObjects = new List<PhysicObject>();

    public void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        physicObjects.Add(this);
        // Non-breakable objects become triggers and are released through OnTriggerEnter. Breakable
        // ones stay solid and are released through OnCollisionEnter.
        collider.isTrigger = !breakable;
        rigidbody.isKinematic = true;
        pos = rigidbody.position;
        rot = rigidbody.rotation;
    }

    public void OnDestroy()
    {
        if(exiting) return;
        physicObjects.Remove(this);
    }

    public void Reset2()
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        transform.position = pos;
        transform.rotation = rot;
        collider.isTrigger = !breakable;
        rigidbody.isKinematic = true;
    }

    public void OnCollisionEnter(Collision c)
    {
        if(breakable && rigidbody && c.rigidbody && rigidbody.isKinematic)
        {
            // The isKinematic check means only the first hit while at rest sets the other body's
            // velocity, to half the relative velocity.
            c.rigidbody.velocity = c.relativeVelocity * .5f;
            collider.isTrigger = rigidbody.isKinematic = false;
            // Cancelling first restarts the ten-second timer on every new hit instead of stacking
            // several resets.
            CancelInvoke("Reset2");
            Invoke("Reset2", 10);
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        if(!c.GetComponentInParent<Rigidbody>()) return;
        collider.isTrigger = rigidbody.isKinematic = false;
        CancelInvoke("Reset2");
        Invoke("Reset2", 10);
    }
}
