/*
 * Level-select panel built from the MatchPanel prefab, with ten level buttons. Init binds button i
 * to the child "level" plus the two-digit i+1 (level01 to level10) and to fightlevels[i], so at
 * least ten fight levels must be configured. Show reads the saved levelstars to set each button's
 * stars and lock.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchPanel : PlainPanel
{
	private static MatchPanel _instance;

	private levelBtn[] levels = new levelBtn[10];

	public MatchPanel() : base ("MatchPanel")
	{
	}

	public static MatchPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new MatchPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		// The next GetInstance gets a fresh panel that has not been initialized yet.
		_instance = new MatchPanel ();
	}

	public override void Init()
	{
		base.Init ();
		for (int i = 0; i < levels.Length; i++) {
			levels [i] = new levelBtn ();
			levels [i].Init (transform.FindChild ("level" + (i + 1).ToString ("00")));
			levels [i].fightlevelinfo = DataManager.GetInstance ().catdata.fightlevels [i];
			levels [i].levelname.text = levels [i].fightlevelinfo.name;
			levels [i].headicon.spriteName = GameManager.GetSpriteNameByBossID (levels [i].fightlevelinfo.bossid);
		}
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			List<int> stars = DataManager.GetInstance ().catsavedata.levelstars;
			for (int i = 0; i < levels.Length; i++) {
				// Levels past the end of the saved list show 0 stars.
				levels [i].SetStar (i < stars.Count ? stars [i] : 0);
				// A level opens if it is the first or the one before it has stars: with levelstars
				// [3, 1], buttons 0, 1 and 2 are open and the rest are locked.
				levels [i].SetActive (i == 0 || i - 1 < stars.Count && stars [i - 1] > 0);
			}
		}
	}
}
