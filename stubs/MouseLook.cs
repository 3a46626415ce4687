// Stand-in for the standard-assets MouseLook script: while enabled, it turns its object by the
// mouse's movement, one degree a unit (Mouse Y up looks up).
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    float yaw, pitch;

    public void Update()
    {
        yaw += Input.GetAxis("Mouse X");
        pitch += Input.GetAxis("Mouse Y");
        transform.localRotation = Quaternion.Euler(-pitch, yaw, 0);
    }
}
