using UnityEngine;

public static class TransformExtension
{
    /// <summary>
    /// Sets the z angle and keeps x and y.
    /// </summary>
    public static void SetEulerAnglesZ(this Transform transform, float z)
    {
        Vector3 angles = transform.eulerAngles;
        transform.eulerAngles = new Vector3(angles.x, angles.y, z);
    }
}
