// Stand-in for the touch-gesture library: TapGesture is the event of a tap, and TapRecognizer the
// component that sends OnTap(TapGesture) to its object when the screen is tapped.
using UnityEngine;

public class TapGesture
{
}

public class TapRecognizer : MonoBehaviour
{
    public void Update()
    {
        if (Input.GetKeyUp("mouse 0"))
            gameObject.SendMessage("OnTap", new TapGesture());
    }
}
