/// <summary>
/// One row in the cloud save list: it shows an archive's name, last write time and remaining
/// find-back count, reports focus to SaveListPanel by its position, and opens SaveDetailPanel for
/// its archive when clicked. SaveListPanel sets gamearchiving and isSameDevice before it calls Init
/// and Refresh.
/// </summary>
public class SaveListIcon : PanelBase
{
	public GameArchiving gamearchiving;

	public TVBtn tvbtn;

	public bool isSameDevice;

	/// <summary>
	/// Position in the sorted list, passed to SaveListPanel.chooseItem for scrolling.
	/// </summary>
	private int index;

	public void Init(UnityEngine.Transform t)
	{
		transform = t;
		tvbtn = t.GetComponent<TVBtn>();
		t.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick));
		tvbtn.tvonchoose = OnChoose;
	}

	public void Refresh(int id)
	{
		index = id;
		transform.FindChild("nickname").GetComponent<UILabel>().text = "角色名："+gamearchiving.Name;
		transform.FindChild("time").GetComponent<UILabel>().text = "最后更新时间:" + gamearchiving.LastWriteTime.ToShortDateString() +
		                                                           " " + gamearchiving.LastWriteTime.ToShortTimeString();
		if (isSameDevice)
		{
			// A threshold of zero leaves the count blank; otherwise remaining is threshold minus
			// uses, floored at zero, e.g. threshold 3 with 5 uses shows 0.
			if (ServerSaveData.GetInstance().conf.SameDeviceAccessTimesThreshold == 0)
			{
				transform.FindChild("count").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				int remaining = ServerSaveData.GetInstance().conf.SameDeviceAccessTimesThreshold -
				          gamearchiving.SameDeviceAccessTimes;
				if (remaining < 0)
				{
					remaining = 0;
				}
				transform.FindChild("count").GetComponent<UILabel>().text = "剩余找回次数:" + remaining;
			}
		}
		else if (ServerSaveData.GetInstance().conf.DifferentDeviceAccessTimesThreshold == 0)
		{
			transform.FindChild("count").GetComponent<UILabel>().text = string.Empty;
		}
		else
		{
			int remaining = ServerSaveData.GetInstance().conf.DifferentDeviceAccessTimesThreshold -
			           gamearchiving.DifferentDeviceAccessTimes;
			if (remaining < 0)
			{
				remaining = 0;
			}
			transform.FindChild("count").GetComponent<UILabel>().text = "剩余找回次数:" + remaining;
		}
	}

	private void OnChoose(object obj)
	{
		SaveListPanel.GetInstance().chooseItem(index, true);
	}

	private void OnClick()
	{
		SaveDetailPanel.GetInstance().Refresh(gamearchiving);
	}
}
