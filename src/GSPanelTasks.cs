/*
 * Fills the mission panel from the selected chapter with three task entries, reward icons and
 * amounts, the chapter name and a tick once the safe zone is reached. Update then blinks the
 * complete-level reminder every second while all three missions are done but the safe zone is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSPanelTasks : MonoBehaviour {

    public GSTask[] tasks;

    public Image[] imagesRewardIcons;

    public Text[] textsRewardAmounts;

    public Text stageNumber;

	public GameObject objectTickLevelCompleted;

	public GameObject textCompleteLevelRegular;
	public GameObject textCompleteLevelFlash;

	float flashTimer;
	bool flashCompleteLevelText;

	// Use this for initialization
	void Start () {
        Setup();
    }
	
	void OnEnable ()
    {	
    }

	public void Setup()
    {
		DWChapter selectedChapter = DWChapters.selectedChapter;

		// Reset before the null check, so with no selected chapter the reminder stays steady.
		flashTimer = 0;
		flashCompleteLevelText = false;

		if (selectedChapter == null) {
			return;
		}

		int completedMissions = 0;

        for (int i = 0; i < 3; i++)
        {
            tasks[i].Setup(selectedChapter.GetMissionID(i));

			if (DWMission.isMissionComplete (selectedChapter.GetMissionID (i))) {
				completedMissions += 1;
			}
        }

		// For example, two of three missions done gives 2 and no flashing; all three done without
		// the safe zone turns flashing on.
		if (completedMissions >= 3 && !selectedChapter.safeZoneReached ()) {
			flashCompleteLevelText = true;
		}

        GSReward[] rewards = selectedChapter.GetReward();

        for (int i = 0; i<imagesRewardIcons.Length; i++)
        {
            // Icon slots past the reward count are hidden, so textsRewardAmounts needs an entry
            // for every icon slot that gets used.
            if (i >= rewards.Length)
            {
                imagesRewardIcons[i].gameObject.SetActive(false);
            }else
            {
                imagesRewardIcons[i].gameObject.SetActive(true);
                imagesRewardIcons[i].sprite = DWIconManager.instance.GetRewardIcon(rewards[i]);

                textsRewardAmounts[i].text = "" + rewards[i].amountOrId;              
            }
        }

        stageNumber.text = (selectedChapter.chapterName);

		objectTickLevelCompleted.SetActive (selectedChapter.safeZoneReached ());
    }


	void Update()
	{
		if (flashCompleteLevelText) {
			flashTimer += Time.deltaTime;

			if (flashTimer >= 1.0f) {
				// Subtracting instead of zeroing keeps the leftover time, for example 1.03 becomes
				// 0.03, so the period stays one second. Both objects are flipped, so they
				// alternate as long as they start in opposite states.
				flashTimer -= 1.0f;

				textCompleteLevelRegular.SetActive (!textCompleteLevelRegular.activeSelf);
				textCompleteLevelFlash.SetActive (!textCompleteLevelFlash.activeSelf);
			}
		} else {
			textCompleteLevelRegular.SetActive (true);
			textCompleteLevelFlash.SetActive (false);
		}
	}

}
