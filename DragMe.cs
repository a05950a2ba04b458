/*
 * Lets a touch drag move this object's parent, using EasyTouch drag events that are subscribed
 * only while the component is enabled. Drag start records the finger and grab offset and turns off
 * the parent's child polygon colliders. Each drag step moves the parent, clamped to a square. Drag
 * end turns the colliders back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragMe : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so with several instances this refers to the last one that woke.
    /// </summary>
    public static DragMe Instance;

    private Vector3 deltaPosition;
    /// <summary>
    /// Finger that began the drag; On_Drag ignores moves reported for any other finger.
    /// </summary>
    private int fingerIndex;

    /// <summary>
    /// canSwipe blocks only moving, while inEnable also blocks starting a drag.
    /// </summary>
    public bool canSwipe = true;
    public bool inEnable = true;

    private void Awake()
    {
        Instance = this;
    }

    public void DisableMe()
    {
        inEnable = false;
        Debug.Log("DisableMe");
    }

    public void EnableMe()
    {
        inEnable = true;
        Debug.Log("EnableMe");
    }
    private void OnEnable()
    {
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;
    }

    void OnDisable()
    {
        // Unsubscribe 
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    /// <summary>
    /// Colliders stay off during the 0.3 s tween, and the coroutine turns them back on after 0.33
    /// s, just after the tween ends.
    /// </summary>
    private void ResetPosition()
    {
        SetColliderStatus(false);
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("position", startPosition, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        StartCoroutine(SetColliderStatusTRUE());
    }

    Vector3 startPosition;
    void Start()
    {
        // Captured once, so ResetPosition returns to where the parent stood at start-up, not where
        // the last drag began.
        startPosition = transform.parent.position;

    }

 

    void On_DragStart(Gesture gesture)
    {
        if (gesture.pickedObject == gameObject && inEnable)
        {
            fingerIndex = gesture.fingerIndex;

            RandomColor();



            //此时的Touch位置转换为世界坐标
            Vector3 p0 = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);
            // Storing the offset keeps the grab point under the finger instead of snapping the
            // parent's origin to it. For example, with the touch at (2,1) and the parent at
            // (1.5,1), the offset is (0.5,0), so a touch at (3,2) places the parent at (2.5,2).
            deltaPosition = p0 - transform.parent.position;

            SetColliderStatus(false);



        }

    }

    IEnumerator SetColliderStatusTRUE()
    {
        yield return new WaitForSeconds(0.33f);
        SetColliderStatus(true);
    }

    void SetColliderStatus(bool s)
    {
        // Covers every PolygonCollider2D under the parent, including this object's own.
        foreach (PolygonCollider2D col in transform.parent.GetComponentsInChildren<PolygonCollider2D>())
        {
            col.enabled = s;
        }

    }
    void On_Drag(Gesture gesture)
    {

        if (gesture.pickedObject == gameObject && fingerIndex == gesture.fingerIndex && canSwipe && inEnable)
        {



            Vector3 p = gesture.GetTouchToWorldPoint(gesture.pickedObject.transform.position);


            transform.parent.position = p - deltaPosition;



            // For example, a computed position of (5.2, -1) becomes (4, -1), and z is forced to 0
            // whatever the touch depth.
            float minX = -4f;
            float maxX = 4f;
            float minY = -4f;
            float maxY = 4f;
            float xValue = Mathf.Clamp(transform.parent.position.x, minX, maxX);
            float yValue = Mathf.Clamp(transform.parent.position.y, minY, maxY);

            transform.parent.position = new Vector3(xValue, yValue, 0);





            float swipeOrDragAngle = gesture.GetSwipeOrDragAngle();
        }
    }

    void On_DragEnd(Gesture gesture)
    {

        if (gesture.pickedObject == gameObject)
        {
        }


        // Runs for any drag end, even one on another object, so any finished drag re-enables these
        // colliders.
        SetColliderStatus(true);

    }





    private void RandomColor()
    {
        // Reading material gives this renderer its own material instance, so the tint does not
        // change other objects sharing it.
        gameObject.GetComponent<Renderer>().material.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
    }

}
