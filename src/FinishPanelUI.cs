/*
 * Holds the seven Text fields of the finish panel that the level's results are written into.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishPanelUI : MonoBehaviour
{
	public Text LevelFinishCount;
	public Text TimeCount;
	public Text TimeCoin;
	public Text DamageCount;
	public Text DamageCoint;
	public Text LevelOpenCoin;
	public Text TotalCoin;
}
