// Small working replacement of the Rewired input library: the kinds of controller a map is loaded for.
namespace Rewired
{
    public enum ControllerType
    {
        Keyboard = 0,
        Joystick = 2
    }
}
