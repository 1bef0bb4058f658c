// Stand-in for Fingers (DigitalRubyShared): the tap recognizer type TapManager declares (taps come through EasyTouch).
namespace DigitalRubyShared
{
    public class TapGestureRecognizer { }
}
