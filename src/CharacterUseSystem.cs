/*
 * Runs a character shop button, or a weapon shop button when currencySakura is set. Each frame it
 * labels the price as "Used", "Change" or the cost, and fills the skill texts from the title
 * screen's current character. Awake caches which ids are unlocked, and EquipButton uses that cache
 * to equip an unlocked pick or try to buy a locked one. A failed spend opens a popup; a successful
 * one marks the id unlocked and records the purchase through ForceBuy. Subclasses can override the
 * virtual getters to change where selection, unlock state and equipped id come from.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUseSystem : MonoBehaviour
{
    public Text currencyPrice;
    public GameObject buyRubyIcon;
    public Text[] skillText;
    public Image[] skillImage;
    /// <summary>
    /// Indexed by GetSelectedId, so any selected id must be below BuffSkill.CostumeAmount or the
    /// lookup throws.
    /// </summary>
    private bool[] unlockedCostume;
    private int lastSelected = -1;
    /// <summary>
    /// When true, Buy spends through SpendSakura and shows the NoSakura popup instead of NoRubies.
    /// </summary>
    public bool currencySakura;//for weapons

    public virtual int GetSelectedId()
    {
        return TitleScreen.current.currentCharacterId;
    }
    public virtual bool IsUnlocked(int id)
    {
        return BuffSkill.HasCostumeBought(id);
    }
    public virtual int GetEquippedId()
    {
        return RunnerHero.selectedCharacterId;
    }

    private void Awake()
    {
        unlockedCostume = new bool[BuffSkill.CostumeAmount];
        for (int i = 0; i < unlockedCostume.Length; i++)
        {
            unlockedCostume[i] = IsUnlocked(i);
        }
    }

    void SetIcon(bool show)
    {
        buyRubyIcon.gameObject.SetActive(show);
    }

    void Update()
    {
        // The equipped check runs first, so an equipped costume shows "Used" even though it is
        // also unlocked.
        if (GetSelectedId() == GetEquippedId())
        {
            SetIcon(false);
            currencyPrice.text = "Used";
        }
        else if (unlockedCostume[GetSelectedId()])
        {
            SetIcon(false);
            currencyPrice.text = "Change";
        }
        else
        {
            SetIcon(true);
            // "n0" adds group separators and drops decimals, so 20000 shows as "20,000" under an
            // en-US culture.
            currencyPrice.text = GetCost().ToString("n0");
        }

        // Each guard lets a prefab supply fewer text slots: slot 0 gets the active skill and slot
        // 1 the passive skill.
        if (skillText.Length > 0)
            skillText[0].text = TitleScreen.current.character.GetCharacter().GetActiveSkill();
        if (skillText.Length > 1)
            skillText[1].text = TitleScreen.current.character.GetCharacter().GetPassiveSkill();

    }


    public virtual int GetCost()
    {
        switch (GetSelectedId())
        {
            case 0:
                return 0;
            case 40:
                return 5000;
            case 10:
                return 20000;
            case 20:
                return 30000;
            case 50:
                return 50000;
            default:
                // Ids outside the listed cases cost 100 per step, so id 5 gives 100 * 6 = 600.
                return 100 * (GetSelectedId() + 1);
        }
    }

    public void EquipButton()
    {
        // Uses the same three branches as Update, so the action always matches the shown label.
        if (GetSelectedId() == GetEquippedId())
        {
            UISoundLibrary.PlayOkay();
        }
        else if (unlockedCostume[GetSelectedId()])
        {
            Equip();
            UISoundLibrary.PlayOkay();
        }
        else
        {
            Buy();

        }
    }
    public void Buy()
    {
        bool spent = false;
        if (currencySakura)
            spent = ScoreTable.SpendSakura(GetCost());
        else
            spent = ScoreTable.SpendCurrency(GetCost());

        if (!spent)
        {
            if (currencySakura)
            {
                if (PopupManager.Instance)
                {
                    // Clearing first stops handlers from piling up when the popup opens again.
                    PopupManager.Instance.NoSakura.specialButton.onClick.RemoveAllListeners();
                    PopupManager.Instance.NoSakura.specialButton.onClick.AddListener(() => { OverlayManager.Instance.Open(OverlayMenu.Premium); });
                    PopupManager.Instance.NoSakura.specialButton.onClick.AddListener(() => { PopupManager.Instance.NoSakura.Close(); });
                    PopupManager.Instance.NoSakura.Open();
                }
            }
            else
            {
                if (PopupManager.Instance)
                {
                    PopupManager.Instance.NoRubies.specialButton.onClick.RemoveAllListeners();
                    PopupManager.Instance.NoRubies.specialButton.onClick.AddListener(() => { OverlayManager.Instance.Open(OverlayMenu.Premium); });
                    PopupManager.Instance.NoRubies.specialButton.onClick.AddListener(() => { PopupManager.Instance.NoRubies.Close(); });
                    PopupManager.Instance.NoRubies.Open();
                }
            }
            UISoundLibrary.PlayWrong();
        }
        else
        {
            // Updating the cache lets the next Update show "Change" without calling IsUnlocked
            // again.
            unlockedCostume[GetSelectedId()] = true;

            if (currencySakura)
            {
                Debug.Log("Bought weapon " + GetSelectedId());
                AnalyticsSystem.Instance.BoughtItem("Weapon", GetSelectedId().ToString());
            }
            else
            {
                Debug.Log("Bought character " + GetSelectedId());
                AnalyticsSystem.Instance.BoughtItem("Character", GetSelectedId().ToString());
            }

            ForceBuy();
            UISoundLibrary.PlayOkay();
        }

    }

    public virtual void Equip()
    {
        TitleScreen.current.ConfirmCharacterChange();
    }
    public virtual void ForceBuy()
    {
        BuffSkill.BuyCostume(GetSelectedId());
    }
}
