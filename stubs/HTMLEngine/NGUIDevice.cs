// Stand-in for the HTMLEngine add-on's NGUI binding: rich text is laid out as NGUI labels.
namespace HTMLEngine.NGUI
{
    public class NGUIDevice : HtDevice
    {
    }
}
