// Stand-in for the EasyTouch touch-input plug-in (a device): the host part raises the drag events
// with a Gesture. No camera projects here, so a touch's position is taken in world units.
using System;
using UnityEngine;

public class EasyTouch
{
    public static Action<Gesture> On_DragStart, On_Drag, On_DragEnd;
}

public class Gesture
{
    public GameObject pickedObject;
    public int fingerIndex;
    public Vector2 startPosition, position;

    // The touch as a world point at the depth of the given position.
    public Vector3 GetTouchToWorldPoint(Vector3 position3D)
    {
        return new Vector3(position.x, position.y, position3D.z);
    }

    // The drag's direction so far, in degrees.
    public float GetSwipeOrDragAngle()
    {
        return (float)(Math.Atan2(position.y - startPosition.y, position.x - startPosition.x) * 180 / Math.PI);
    }
}
