/*
 * Plain data holder for one fight level's boss, personality and targetmoe.
 */
namespace Com.Game.Module
{
	public class FightLevelInfo
	{
		public int id;
		public string name;
		public Personality personality;
		public int bossid;
		public int targetmoe;
	}
}
