public class JiangliPanel : PlainPanel
{
	private static JiangliPanel _instance;

	public bool activityRedPoint;

	public JiangliPanel() : base ("JiangliPanel")
	{
	}

	public static JiangliPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new JiangliPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new JiangliPanel ();
	}

	public void RefRedInfo()
	{
		bool red = false;
		foreach (DailyBagSave item in DataManager.GetInstance ().catsavedata.dailybagssave) {
			if (item.taken == 0 && item.currentcount >= DataManager.GetInstance ().GetDailyMission (item.id).targetcount) {
				red = true;
			}
		}
		if (OutSideOperationPanel.GetInstance ().transform != null) {
			OutSideOperationPanel.GetInstance ().transform.FindChild ("JiangliPanelBtn/redpoint").gameObject.SetActive (red);
		}
	}
}
