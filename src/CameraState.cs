/*
 * Holds camera settings grouped under a string id and edited in the Inspector: angle limits, pivot
 * position, camera Z and field of view. Each of the last three has a paired bool flag.
 */
using UnityEngine;

[System.Serializable]
public class CameraState {

   
    [Header("Name Of State")]
    public string id;
    [Header("Limits")]
    public float minAngle;
    public float maxAngle;
    [Header("PivotPosition")]
    public bool useDefualtPosition;
    public Vector3 pivotPosition;
    [Header("CameraPosition")]
    public bool useDefualtCameraZ;
    public float cameraZ;
    [Header("CameraFov")]
    public bool useDefualtFov;
    public float cameraFov;
    public UpdateType updateType;
	
}

/// <summary>
/// Names the three Unity update loops: Update, LateUpdate and FixedUpdate.
/// </summary>
public enum UpdateType
{
    Update,
    LateUpdate,
    FixedUpdate
}
