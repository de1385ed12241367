/*
 * Builds the achievements list with one tile per achievement tier, rebuilt from scratch every time
 * the panel is enabled. Setup sorts the tiers into three groups, and AddTiles instantiates them in
 * the order unlocked-but-unclaimed, then claimed, then in progress, so claimable rewards appear
 * first. After a 0.1 second delay, the tutorial is pointed at the first tile's claim button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GSPanelAchievements : MonoBehaviour {
    /// <summary>
    /// Identifies one tier of one achievement; its values are copied into a tile.
    /// </summary>
    public struct AchievementRecord
    {
        public Achievements.Type type;
        public int tier;

        public AchievementRecord(Achievements.Type type, int tier)
        {
            this.type = type;
            this.tier = tier;
        }
    }

    public Transform scrollboxContent;
    public GameObject prefabAchievementTile;

    private List<GSAchievementTile> tiles;

	void Start () {

	}

    /// <summary>
    /// Old tiles are destroyed before Setup so that repeated enables don't stack duplicate tiles;
    /// on the first enable, tiles is still null.
    /// </summary>
    private void OnEnable()
    {
        if (tiles != null)
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                Destroy(tiles[i].gameObject);
            }
            tiles.Clear();
        }

        Setup();

        Invoke("RunTutorialStep", 0.1f);
    }

    /// <summary>
    /// Uses tiles[0], so at least one achievement tier must exist; that tile is the first claimable
    /// one whenever any exists.
    /// </summary>
    void RunTutorialStep()
    {
        GSTutorialController.instance.PlayTutorial(GSTutorialController.TutorialStep.ClickClaimCrystals, tiles[0].buttonClaim.gameObject);
    }

    private void Setup()
    {
        List<AchievementRecord> claimed = new List<AchievementRecord>(),
                                unlocked = new List<AchievementRecord>(),
                                inProgress = new List<AchievementRecord>();

        for (int i = 0; i < (int)Achievements.Type.END; ++i)
        {
            for (int j = 0; j < Achievements.GetNumberOfTiers((Achievements.Type)i); ++j)
            {
                Achievements.Type type = (Achievements.Type)i;
                int tier = j;

                Achievement achievement = Achievements.GetByType(type);

                bool isUnlocked = achievement.IsUnlocked(tier),
                     isClaimed = achievement.IsClaimed(tier);

                // Claimed is tested before unlocked, so a tier that is both lands only in the
                // claimed group.
                if (isClaimed)
                {
                    claimed.Add(new AchievementRecord(type, tier));
                }
                else if (isUnlocked)
                {
                    unlocked.Add(new AchievementRecord(type, tier));
                }
                else
                {
                    inProgress.Add(new AchievementRecord(type, tier));
                }
            }
        }

        tiles = new List<GSAchievementTile>();
        AddTiles(unlocked);
        AddTiles(claimed);
        AddTiles(inProgress);
    }

    private void AddTiles(List<AchievementRecord> achievements)
    {
        for (int i = 0; i < achievements.Count; ++i)
        {
            // Passing false keeps the prefab's local placement under the scroll content rather
            // than its world position.
            GSAchievementTile tile = Instantiate(prefabAchievementTile, scrollboxContent, false).GetComponent<GSAchievementTile>();
            tile.type = achievements[i].type;
            tile.tier = achievements[i].tier;
            tiles.Add(tile);
        }
    }
}
