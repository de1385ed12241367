/*
 * The chapters of the map in play order, the tutorial (id 61441) first, and the chapter chosen
 * for the next run (null for survival). Load reads their saved progress again.
 */
public static class DWChapters
{
	public const int TUTORIAL_ID = 61441;

	public static DWChapter selectedChapter;

	static readonly DWChapter[] chapters = {
		new DWChapter(TUTORIAL_ID, "TUTORIAL", false,
			new GSReward[] { new GSReward(GSRewardType.Coins, 1000), new GSReward(GSRewardType.Crystals, 50) },
			new DWMission[] { new DWMission(101, DWMission.Type.KillMutants, 1), new DWMission(102, DWMission.Type.KillMutants, 3), new DWMission(103, DWMission.Type.CollectCoins, 3) }),
		new DWChapter(1, "DOWNTOWN", false,
			new GSReward[] { new GSReward(GSRewardType.Coins, 2000), new GSReward(GSRewardType.BulletsRegular, 500) },
			new DWMission[] { new DWMission(111, DWMission.Type.KillMutants, 10), new DWMission(112, DWMission.Type.CollectCoins, 10), new DWMission(113, DWMission.Type.SpendCoins, 10) }),
		new DWChapter(2, "HARBOR", false,
			new GSReward[] { new GSReward(GSRewardType.Crystals, 100), new GSReward(GSRewardType.BulletsPiercing, 300) },
			new DWMission[] { new DWMission(121, DWMission.Type.KillMutants, 15), new DWMission(122, DWMission.Type.CollectCoins, 15), new DWMission(123, DWMission.Type.SpendCoins, 20) }),
		new DWChapter(3, "FACTORY", true,
			new GSReward[] { new GSReward(GSRewardType.Coins, 5000), new GSReward(GSRewardType.Crystals, 200) },
			new DWMission[] { new DWMission(131, DWMission.Type.KillMutants, 20), new DWMission(132, DWMission.Type.CollectCoins, 20), new DWMission(133, DWMission.Type.SpendCoins, 30) })
	};

	public static void Load()
	{
		foreach (DWChapter chapter in chapters)
			chapter.Load();
	}

	public static DWChapter[] GetAllChapters()
	{
		return chapters;
	}

	/// <summary>
	/// Null for an id that no chapter has.
	/// </summary>
	public static DWChapter GetChapterById(int id)
	{
		foreach (DWChapter chapter in chapters) {
			if (chapter.ID == id)
				return chapter;
		}
		return null;
	}

	/// <summary>
	/// The id of the furthest chapter that is open.
	/// </summary>
	public static int GetLastUnlocked()
	{
		int id = chapters[0].ID;
		for (int i = 1; i < chapters.Length && chapters[i - 1].isCompleted(); i++)
			id = chapters[i].ID;
		return id;
	}
}
