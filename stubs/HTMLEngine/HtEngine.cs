// Stand-in for the HTMLEngine add-on's HtEngine: the rich-text (HTML subset) engine; it keeps the
// device (UI kit binding) that text is laid out for.
namespace HTMLEngine
{
    public static class HtEngine
    {
        private static HtDevice s_Device;

        public static void RegisterDevice(HtDevice device)
        {
            s_Device = device;
        }
    }
}
