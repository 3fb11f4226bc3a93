// Stand-in for Rewired, an input-device library for Unity that no registry serves. The host
// presses a button through PressAnyButton; GetAnyButtonDown is true for the next frame only.
namespace Rewired
{
    public static class ReInput
    {
        public static readonly ControllerHelper controllers = new ControllerHelper();

        public class ControllerHelper
        {
            int downFrame = -1;

            public void PressAnyButton() { downFrame = UnityEngine.Time.frameCount + 1; }

            public bool GetAnyButtonDown() { return UnityEngine.Time.frameCount == downFrame; }
        }
    }
}
