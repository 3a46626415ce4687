// Stand-in for the Durovis Dive plug-in's head tracking: while enabled, it turns its object to the
// head orientation that the device reports (Input.gyro.attitude).
using UnityEngine;

public class OpenDiveSensor : MonoBehaviour
{
    public void Update()
    {
        transform.localRotation = Input.gyro.attitude;
    }
}
