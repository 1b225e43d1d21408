/*
 * Turns raw touches into SendMessage calls on the objects under each finger: OnTouchDown,
 * OnTouchUp, OnTouchUpAsButton, OnTouchDrag, OnTouchEnter, OnTouchOver and OnTouchExit. Each
 * frame, every touch is hit-tested through the Camera on this object, by a 3D raycast or a 2D
 * overlap test, and then handled by its phase. trackedObjectList ties a finger to the object it
 * first pressed, so drag and release go to that object even after the finger leaves it.
 * trackedTouchList keeps last frame's positions so a moving touch can be compared with where it
 * was. Every message uses DontRequireReceiver, so receivers need no handler.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Listens and propagates touch events.
/// </summary>
public class TouchListener : MonoBehaviour
{

    public enum ColliderMode
    {
        Collider, Collider2D
    }
    /// <summary>
    /// Picks the hit test: Collider raycasts from the camera, and Collider2D tests the touch
    /// point's world position against 2D colliders.
    /// </summary>
    public ColliderMode colliderMode = ColliderMode.Collider;

    /// <summary>
    /// Taken from this GameObject in Start, so the listener must sit on a Camera.
    /// </summary>
    Camera parentCamera;
    List<TrackedObject> trackedObjectList = new List<TrackedObject>();
    List<TrackedTouch> trackedTouchList = new List<TrackedTouch>();

    /// <summary>
    /// Holds a copy of the Touch as it was at Began; later phases read only its fingerId to match
    /// the finger.
    /// </summary>
    private class TrackedObject
    {
        public Touch touch;
        public GameObject gameObject;

        public TrackedObject(Touch touch, GameObject gameObject)
        {
            this.touch = touch;
            this.gameObject = gameObject;
        }
    }

    /// <summary>
    /// Position snapshot for one finger, taken at the end of the previous Update.
    /// </summary>
    private class TrackedTouch
    {
        public int fingerId;
        public Vector2 position;

        public TrackedTouch(int fingerId, Vector2 position)
        {
            this.fingerId = fingerId;
            this.position = position;
        }
    }

    void Start()
    {
        parentCamera = gameObject.GetComponent<Camera>();
    }

    void Update()
    {
        if (enabled)
        {
            foreach (var touch in Input.touches)
            {
                GameObject objectHit = null;

                switch (colliderMode)
                {
                    case ColliderMode.Collider:
                        Ray ray = parentCamera.ScreenPointToRay(touch.position);
                        RaycastHit hit3d;
                        bool didHitCollider = Physics.Raycast(ray, out hit3d);
                        objectHit = didHitCollider ? hit3d.collider.gameObject : null;
                        break;
                    case ColliderMode.Collider2D:
                        Vector3 worldPoint = parentCamera.ScreenToWorldPoint(touch.position);
                        Vector2 position = new Vector2(worldPoint.x, worldPoint.y);
                        // The 2D test uses the camera's culling mask and only colliders whose
                        // depth lies between the camera's z plus its near and far clip distances.
                        Collider2D hit2d = Physics2D.OverlapPoint(position, parentCamera.cullingMask, transform.position.z + parentCamera.nearClipPlane, transform.position.z + parentCamera.farClipPlane);
                        objectHit = hit2d != null ? hit2d.gameObject : null;
                        break;
                }

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        // A second finger landing on an object already being pressed is ignored,
                        // so each object is tracked by one finger at a time.
                        if (objectHit != null && !trackedObjectList.Exists(trObj => trObj.gameObject == objectHit))
                        {
                            trackedObjectList.Add(new TrackedObject(touch, objectHit));
                            objectHit.SendMessage("OnTouchDown", touch, SendMessageOptions.DontRequireReceiver);
                        }
                        break;

                    case TouchPhase.Ended:
                        // A release sends OnTouchUpAsButton only if the finger ends over the
                        // object it pressed, then OnTouchUp in both cases. The finger's entries
                        // are removed either way, so it cannot be matched again.
                        bool trackedObjectWasFound = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                        GameObject trackedObject = trackedObjectWasFound ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                        if (trackedObjectWasFound)
                        {
                            if (trackedObject == objectHit)
                            {
                                trackedObject.SendMessage("OnTouchUpAsButton", touch, SendMessageOptions.DontRequireReceiver);
                                trackedObject.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                trackedObject.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);                        
                        break;

                    case TouchPhase.Moved:                        
                        // Falls back to the current position when the finger has no snapshot, so
                        // both hit tests start from the same point.
                        Vector3 prevTouchPosition = trackedTouchList.Exists(trTch => trTch.fingerId == touch.fingerId) ? trackedTouchList.Find(trTch => trTch.fingerId == touch.fingerId).position : touch.position;
                        Ray prevRay = parentCamera.ScreenPointToRay(prevTouchPosition);
                        RaycastHit prevHit3d;
                        // The previous point takes a 3D raycast, or in Collider2D mode the same
                        // 2D test as the current point, so enter and exit compare like results.
                        bool prevDidHitCollider = Physics.Raycast(prevRay, out prevHit3d, parentCamera.farClipPlane, parentCamera.cullingMask);
                        GameObject prevObjectHit = prevDidHitCollider ? prevHit3d.collider.gameObject : null;
                        if (colliderMode == ColliderMode.Collider2D)
                        {
                            Vector3 prevWorldPoint = parentCamera.ScreenToWorldPoint(prevTouchPosition);
                            Collider2D prevHit2d = Physics2D.OverlapPoint(new Vector2(prevWorldPoint.x, prevWorldPoint.y), parentCamera.cullingMask, transform.position.z + parentCamera.nearClipPlane, transform.position.z + parentCamera.farClipPlane);
                            prevObjectHit = prevHit2d != null ? prevHit2d.gameObject : null;
                        }

                        bool trackedObjectWasFoundMov = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                        GameObject trackedObjectMov = trackedObjectWasFoundMov ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                        if (trackedObjectWasFoundMov)
                        {
                            // Drag goes to the pressed object even when the finger is now over
                            // another object or over nothing.
                            trackedObjectMov.SendMessage("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
                        }

                        // Sliding from object A to object B sends OnTouchEnter to B and then
                        // OnTouchExit to A; staying on one object sends OnTouchOver.
                        if (objectHit == prevObjectHit)
                        {
                            if (objectHit != null)
                            {
                                objectHit.SendMessage("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            if (objectHit != null)
                            {
                                objectHit.SendMessage("OnTouchEnter", touch, SendMessageOptions.DontRequireReceiver);
                            }
                            if (prevObjectHit != null)
                            {
                                prevObjectHit.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        break;

                    // A finger held still still counts as dragging its pressed object and as
                    // hovering the object under it.
                    case TouchPhase.Stationary:
                        bool trackedObjStaWasFound = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                        GameObject trackedObjStationary = trackedObjStaWasFound ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                        if (trackedObjStaWasFound)
                        {
                            trackedObjStationary.SendMessage("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
                        }
                        if (objectHit != null)
                        {

                            objectHit.SendMessage("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
                        }
                        break;

                    // Cancelled touches are dropped without OnTouchUp.
                    case TouchPhase.Canceled:                        
                        trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);
                        break;
                }

            }

            //Clear trackedTouches and recrate list
            trackedTouchList.Clear();
            // Rebuilt after all phases are handled, so the Moved case reads positions from the
            // previous frame, not this one.
            foreach (var touch in Input.touches)
            {
                trackedTouchList.Add(new TrackedTouch(touch.fingerId, touch.position));
            }
        }
    }
}
