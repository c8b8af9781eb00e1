// Stands in for NGUI's UIScrollBar: a slider whose value is a scroll position.
public class UIScrollBar : UISlider
{
}
