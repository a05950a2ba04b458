/*
 * Tilts physics gravity to follow the camera: each frame while calibration is true, gravity is set
 * from how far the camera's up direction has moved from the one captured by SetCameraStart.
 */
using UnityEngine;
using System.Collections;

public class RealWorldGravity : MonoBehaviour {

    public Transform cameraTransform;
    
    // no calibration gravity
    public Vector3 startGravity = Vector3.zero;
    //up vector of camera
    public Vector3 cameraSatrt = Vector3.zero;

    public Vector3 cameraDifference = Vector3.zero;

    public bool calibration = true;

    public void SetCameraStart()
    {
        StartCoroutine(Calibrate());
    }

    IEnumerator Calibrate()
    {
        yield return new WaitForSeconds(0.2f);
        
        cameraSatrt = cameraTransform.TransformDirection(Vector3.up).normalized;

        calibration = true;
    }

    void Update()
    {
        
        if (calibration == false)
        {
            return;
        }


        // Before SetCameraStart runs, cameraSatrt is zero, so with startGravity zero gravity is
        // 9.8 along the camera's down axis.
        cameraDifference = cameraTransform.TransformDirection(Vector3.up).normalized - cameraSatrt;
       
        Physics.gravity = (startGravity -  cameraDifference.normalized) * 9.8f;

        Debug.DrawRay(this.transform.position, Physics.gravity * 10.0f);
    }
}
