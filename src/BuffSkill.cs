using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A buff or skill: its saved upgrade level and, for the run's active buff, the time left. Its
/// static part also keeps the bought costumes and dioramas ("awards") in PlayerPrefs.
/// </summary>
public class BuffSkill {

	/// <summary>
	/// Upgrades a buff can take; each UpgradeButton needs one upgradeIcon toggle per level.
	/// UpgradeButton.GetCost prices seven upgrades.
	/// </summary>
	const int MaxLevel = 7;

	/// <summary>
	/// Size of the costume unlock cache, which GearUseSystem also uses for weapon ids: costume
	/// ids run up to 50 (CharacterUseSystem.GetCost) and weapon ids stay below 20.
	/// </summary>
	public const int CostumeAmount = 51;

	/// <summary>
	/// The buffs sold as level upgrades: the pickups that have an "Upgrade ... to" mission.
	/// </summary>
	static readonly BuffSkills[] upgradableBuffs = {
		BuffSkills.Magnet, BuffSkills.ComboMaker, BuffSkills.UnlimitedShuriken, BuffSkills.SpeedUp
	};

	static Dictionary<BuffSkills, int> levels;

	public BuffSkills skill;
	/// <summary>
	/// Seconds left while the buff runs; -1 once the HUD has removed it.
	/// </summary>
	public float useLeft;
	/// <summary>
	/// True for a timed pickup buff, false for the character's own skill.
	/// </summary>
	public bool isTime;

	public BuffSkill(BuffSkills skill)
	{
		this.skill = skill;
	}

	public int GetBuffLevel()
	{
		return GetBuffLevel(skill);
	}

	public void AddLevel()
	{
		int level = GetBuffLevel() + 1;
		levels[skill] = level;
		PlayerPrefs.SetInt("BUFF_" + skill, level);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// (Re)loads every buff level from PlayerPrefs; 0 means not upgraded.
	/// </summary>
	public static void Init()
	{
		levels = new Dictionary<BuffSkills, int>();
		foreach (BuffSkills buff in System.Enum.GetValues(typeof(BuffSkills))) {
			levels[buff] = PlayerPrefs.GetInt("BUFF_" + buff);
		}
	}

	public static int GetBuffLevel(BuffSkills skill)
	{
		if (levels == null) {
			Init();
		}
		return levels[skill];
	}

	/// <summary>
	/// Seconds the buff lasts at this level: 10, plus 2 per level. ScoreBonus is instant and gives
	/// a score multiplier instead: 2X, plus 1 per level.
	/// </summary>
	public static int GetBuffTime(BuffSkills skill, int level)
	{
		if (skill == BuffSkills.ScoreBonus) {
			return 2 + level;
		}
		return 10 + 2 * level;
	}

	public static bool AreBuffsMaxedOut()
	{
		foreach (BuffSkills buff in upgradableBuffs) {
			if (GetBuffLevel(buff) < MaxLevel) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Costume 0 is free, so it counts as bought without a saved key.
	/// </summary>
	public static bool HasCostumeBought(int id)
	{
		if (id == 0) return true;
		return PlayerPrefs.HasKey("COSTUME_" + id);
	}

	public static void BuyCostume(int id)
	{
		PlayerPrefs.SetInt("COSTUME_" + id, 1);
		PlayerPrefs.Save();
	}

	public static bool HasAwardBought(int id)
	{
		return PlayerPrefs.HasKey("AWARD_" + id);
	}

	public static void BuyAward(int id)
	{
		PlayerPrefs.SetInt("AWARD_" + id, 1);
		PlayerPrefs.Save();
	}
}
