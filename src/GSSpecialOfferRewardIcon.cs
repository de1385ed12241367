/*
 * One reward slot of the special offers popup: its icon, name, the name's container and its number.
 */
using UnityEngine;
using UnityEngine.UI;

public class GSSpecialOfferRewardIcon : MonoBehaviour
{
	public Image imageIcon;
	public Text textName;
	public GameObject containerRewardName;
	public Text textId;
}
