// Stand-in for the NGUI UIScrollBar: a slider showing (and raising onChange for) a scroll position.
public class UIScrollBar : UISlider
{
}
