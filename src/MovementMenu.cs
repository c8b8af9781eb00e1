/*
 * Slides a menu holding a cat animation between a lowered y of -180 and the inspector value
 * finalpos by driving a TweenPosition. Update raises it on any key or stick movement and lowers it
 * after 3.5 seconds of idle or on Escape or joystick button 1, but only while its ControlUITV,
 * found two parents up, is UIControl's current one. Up and Down also show or hide the button rows
 * of OutSideOperationPanel and HouseOperationPanel. When finished is called while the menu is
 * lowered, it switches the cat to a sleeping pose and pops in the talk bubble.
 */
using UnityEngine;
using Spine;

public class MovementMenu : MonoBehaviour {

	public float finalpos;

	public bool up;

	/// <summary>
	/// Seconds without input while this menu's control has focus; it is reset on each raise or
	/// lower and whenever focus is elsewhere.
	/// </summary>
	private float timecounting;

	private float refreshcounting;

	private TweenPosition tweenpos;

	private TweenScale tweenscale;

	private SkeletonAnimation cat;

	private GameObject talk;
	private GameObject sleep;
	private ControlUITV control;
	// Use this for initialization
	void Awake () {
		control = transform.parent.parent.GetComponent<ControlUITV> ();
		tweenpos = GetComponent<TweenPosition> ();

		talk = transform.FindChild ("talk").gameObject;
		cat = transform.FindChild ("cat").GetComponent<SkeletonAnimation> ();

		talk.SetActive (true);

		tweenscale = talk.GetComponent<TweenScale> ();
		sleep = cat.transform.FindChild ("sleep").gameObject;
	}

	void Start () {

	}

	// Update is called once per frame
	void Update () {
		if (timecounting >= 3.5f && up) {

			Down ();

			timecounting = 0;

		}
		// Returning here keeps the same Escape press from falling through to the any-key check and
		// raising the menu again.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.JoystickButton1)) {
			if (up) {
				if (UIControl.NowShowControlUITV == control) {
					Down ();
					timecounting = 0;
				}

			}
			return;
		}
		// Holding joystick button 1 also skips the raise check for as long as it is held.
		if (Input.GetKey (KeyCode.JoystickButton1)) {
			return;
		}

		bool haveMove = false;
		// A stick deflection of at least 0.5 on any of the four axes counts as movement.
		if (Mathf.Abs (Input.GetAxis ("Axis 5")) >= 0.5f ||
			Mathf.Abs (Input.GetAxis ("Axis 2")) >= 0.5f ||
			Mathf.Abs (Input.GetAxis ("Axis 6")) >= 0.5f ||
			Mathf.Abs (Input.GetAxis ("Axis 1")) >= 0.5f) {
			haveMove = true;
		}
		if (haveMove || Input.anyKey) {

			if (UIControl.NowShowControlUITV == control && 
				!Input.GetKey(KeyCode.Escape) &&
				!Input.GetKey(KeyCode.JoystickButton1)) {
				Up (false, false);
				timecounting = 0;
			}

		}

		// While focused and not in guide mode, both timers run; every 4 seconds three outside
		// indicators are refreshed. Otherwise the idle timer resets, so auto-lowering only counts
		// focused time.
		if (UIControl.NowShowControlUITV == control && !GameManager.isGuding) {
			timecounting += Time.deltaTime;
			refreshcounting += Time.deltaTime;
			if (refreshcounting > 4f) {

				OutSideOperationPanel.GetInstance ().refreshSend ();
				OutSideOperationPanel.GetInstance ().refreshPK ();
				OutSideOperationPanel.GetInstance ().refreshSave ();

				refreshcounting = 0;
			}

		}
		else {
			timecounting = 0;
		}
	
	}

	public void Down()
	{
		
		up = false;

		// Starting from the current position keeps a lowering that begins mid-raise from jumping.
		tweenpos.from = transform.localPosition;
		tweenpos.to = new Vector3 (0,-180f);
		tweenpos.ResetToBeginning ();
		tweenpos.PlayForward ();

		OutSideOperationPanel.GetInstance ().BtnShow (false);
		HouseOperationPanel.GetInstance().BtnShow (false);

		OutSideOperationPanel.GetInstance ().refreshFirstMoney();
	}

	/// <summary>
	/// With instant, the menu snaps to finalpos without a tween. Otherwise it tweens only when
	/// lowered or when reset is set, and reset first snaps to -180.
	/// </summary>
	public void Up(bool reset, bool instant)
	{

		OutSideOperationPanel.GetInstance ().BtnShow (true);
		HouseOperationPanel.GetInstance().BtnShow (true);
		if (instant) {
			if (cat != null) {
				cat.state.SetAnimation (0, "action1204",true);

				talk.SetActive (false);
				sleep.SetActive (false);

				up = true;
				timecounting = 0;

				transform.localPosition = new Vector3 (0, finalpos);
				OutSideOperationPanel.GetInstance ().refreshFirstMoney();

			}
		} else {
			
			if (!up || reset) {
				if (cat != null) {
					cat.state.SetAnimation (0, "action1204",true);

					talk.SetActive (false);
					sleep.SetActive (false);

					up = true;
					if (reset) {
						transform.localPosition = new Vector3 (0, -180f);
						tweenpos.from = new Vector3 (0f, -180f);
					} else {
						tweenpos.from = transform.localPosition;
					}
					tweenpos.to = new Vector3 (0f, finalpos);
					tweenpos.ResetToBeginning();
					tweenpos.PlayForward ();



					timecounting = 0;

					OutSideOperationPanel.GetInstance ().refreshFirstMoney();
				}
			}
		}

	}
	public void finished()
	{
		if (!up) {
			
			sleep.SetActive (true);
			cat.state.SetAnimation (0, "action2401", true);

			if (UIControl.NowShowControlUITV == control) {
				talk.SetActive (true);

				tweenscale.from = Vector3.zero;
				tweenscale.to = Vector3.one;
				tweenscale.ResetToBeginning ();
				tweenscale.PlayForward ();
			}
		}
	}
	public void refreshtime()
	{
		timecounting = 0f;
	}

	public bool canDO()
	{
		// True within 2 units of finalpos; for example, y 118.5 with finalpos 120 counts.
		return Mathf.Abs(transform.localPosition.y - finalpos) < 2f;
	}
	public bool canEscape()
	{
		// True only while lowered and within 20 units of -176, a range that includes the -180 rest
		// position.
		return Mathf.Abs(transform.localPosition.y - -176f) < 20f && !up;
	}
}
