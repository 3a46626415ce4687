// Stand-in for the Cardboard SDK's magnet trigger: while enabled, it watches the magnetometer and,
// when the field jumps as the viewer's magnet is pulled, sends onCardboardTrigger to its object once.
using UnityEngine;

public class MagnetSensor : MonoBehaviour
{
    const float PullJump = 100;
    float lastField;

    public void Update()
    {
        var field = Input.compass.rawVector.magnitude;
        if (field - lastField > PullJump)
            gameObject.SendMessage("onCardboardTrigger");
        lastField = field;
    }

    public class OnCardboardTriggerListener : MonoBehaviour
    {
        public virtual void Start()
        {
        }

        public virtual void onCardboardTrigger()
        {
        }
    }
}
