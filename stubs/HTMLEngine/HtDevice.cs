// Stand-in for the HTMLEngine add-on's HtDevice: the binding of the rich-text engine to a UI kit.
namespace HTMLEngine
{
    public abstract class HtDevice
    {
    }
}
