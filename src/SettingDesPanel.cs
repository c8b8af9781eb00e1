/*
 * Cloud-save help panel that is built on first Show under Common at z = -1300. Its text is set
 * before NoticeCodeScroll's Init and showlabel(10) run. Every show starts again from the top and
 * pushes the panel on the focus stack, and closing pops it.
 */
using UnityEngine;

public class SettingDesPanel : NoticeCodeScroll
{
	private static SettingDesPanel _instance;

	public static SettingDesPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new SettingDesPanel();
		}
		return _instance;
	}

	void InitView()
	{
		Transform trans = UIControl.GetInstance().transform.FindChild("Common");
		GameObject panel = Object.Instantiate(Resources.Load("Prefabs/UI/SettingDesPanel/SettingDesPanel"), trans) as GameObject;
		panel.transform.localPosition = new Vector3(0, 0, -1300);
		panel.transform.localScale = new Vector3(1, 1, 1);
		transform = panel.transform;
		transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
		transform.FindChild("Scroll View/content01").GetComponent<UILabel>().text = "云存档说明\n" +
			"1.绑定账号后，可以把当前存档上传到云端保存。\n" +
			"2.每次进入游戏后第一次打开云存档界面时会自动上传存档，也可以点击“更新存档”立即上传。\n" +
			"3.更换设备或重新安装游戏后，可以通过“找回存档”从云端恢复。\n" +
			"4.恢复存档会替换本设备上现有的存档，请谨慎操作。\n" +
			"5.一个存档只能在绑定它的设备上继续更新，在其他设备上只能找回。\n" +
			"6.网络不畅时上传可能失败，请稍后再试。\n" +
			"7.两次上传之间需要间隔10秒。\n" +
			"8.找回列表中本设备的存档排在前面，每个存档在本设备和其他设备上的找回次数有限，用完后无法再找回。";
		// Init and showlabel come from NoticeCodeScroll and run only after the label text is set.
		Init();
		showlabel(10);
	}

	public override void Show(bool b)
	{
		if (b && transform == null) {
			InitView();
		}
		base.Show(b);
		if (b) {
			// Page index, target value and scroll value are all reset to 0, so each show starts at
			// the top.
			pageIndex = 0;
			willToValue = 0;
			scro.value = 0;
			UIControl.GetInstance().AddPanelUITV(transform.gameObject);
		} else {
			UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
		}
	}

	void OnClick(GameObject obj)
	{
		if (obj.name == "CloseBtn") {
			// Closing goes through Show(false), which also pops the panel from the focus stack.
			Show(false);
		}
	}
}
