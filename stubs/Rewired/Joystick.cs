// Small working replacement of the Rewired input library: a joystick; none is ever attached here, so it has no button down.
namespace Rewired
{
    public sealed class Joystick
    {
        public bool GetAnyButtonDown()
        {
            return false;
        }
    }
}
