using UnityEngine;

/// <summary>
/// One level of the wave: its number and how many enemies it spawns.
/// </summary>
public class LevelSpawnDataControler
{
	public int numLevel;
	public int numEnemyInLevel;

	public LevelSpawnDataControler (int numLevel, int numEnemyInLevel)
	{
		this.numLevel = numLevel;
		this.numEnemyInLevel = numEnemyInLevel;
	}

	/// <summary>
	/// type2 for about count of the level's num enemies, type1 for the rest.
	/// </summary>
	public int GetRandomTypeInTwo (int type2, int type1, int num, int count)
	{
		return Random.Range (0, num) < count ? type2 : type1;
	}

	/// <summary>
	/// type3 for about count3 of the num enemies, type2 for about count2, type1 for the rest.
	/// </summary>
	public int GetRandomTypeInThree (int type3, int type2, int type1, int num, int count3, int count2)
	{
		int pick = Random.Range (0, num);
		if (pick < count3) {
			return type3;
		}
		return pick < count3 + count2 ? type2 : type1;
	}
}
