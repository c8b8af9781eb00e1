/// <summary>
/// Jumps the scroll to a page by setting value to page × onePageValue, capped at 1; for example,
/// page 3 at 0.25 gives 0.75.
/// </summary>
public class rulePanel : NoticeCodeScroll
{
	public void SetPageValue(float v)
	{
		onePageValue = v;
	}

	public void setUpdate(float v)
	{
		sudu = v;
	}

	public void pageTo(int page)
	{
		pageIndex = page;
		willToValue = page * onePageValue < 1 ? page * onePageValue : 1;
		scro.value = willToValue;
	}
}
