/*
 * One task line: the mission's text and a tick once it is complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSTask : MonoBehaviour
{
	public Text textDescription;
	public GameObject objectTick;

	public void Setup(int missionId)
	{
		DWMission mission = DWMission.GetMissionByID(missionId);
		textDescription.text = mission.GetDescription();
		objectTick.SetActive(mission.complete);
	}
}
