///-------------------------------------------------------------------------------------------------
/// Class:      CardInfo
/// Description:    角色信息
///-------------------------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one card's state (level, experience, skills, equipment and a table of integer attributes
/// keyed by E_Attribute_Type) and derives its shown stats on demand. Table data for the card is
/// looked up through Data on every read, so ID must be set before any stat property is used. Hp,
/// Atk and Def combine a percent attribute, the card's base value, an 8% per-level growth, summed
/// equipment bonuses and Range, and Power then builds on those.
/// </summary>
public class CardInfo
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public CardInfo()
    {
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">卡牌ID</param>
    public CardInfo(int id)
    {
        // ID is assigned first because the Data lookup just below reads it.
        ID = id;
        Level = 1;
        Skill = new int[4];
        // Cards whose table evolve value is above 1 get an E_ATT_EVOLVE entry, which MaxLevel
        // returns; for example, evolve 3 gives 5 + 3 * 5 = 20. Without this entry MaxLevel falls
        // back to 10.
        if (Data.evolve > 1)
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_EVOLVE, 5 + Data.evolve * 5);
        }
        // Percent attributes are scaled by 10000, so 10000 is a 1.0 multiplier in Hp, Atk and Def.
        // These keys must exist because those getters index them directly.
        Attribute.Add((int)E_Attribute_Type.E_ATT_HP_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_ATK_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_DEF_PERCENT, 10000);
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">卡牌ID</param>
    public CardInfo(int id, bool isShowdetial)
    {
        ID = id;
        Level = 1;
        Skill = new int[4];
        if (Data.evolve > 1)
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_EVOLVE, 5 + Data.evolve * 5);
        }
        EXP = 0;
        Attribute.Add((int)E_Attribute_Type.E_ATT_HP_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_ATK_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_DEF_PERCENT, 10000);

        // This looks up the same table row as Data, so the id must be present in
        // DataManager.Instance.CardData or the indexer fails.
        CardData cardData = DataManager.Instance.CardData[id];
        // Zero enhancement entries make HpEnhance, AtkEnhance and DefEnhance return 0 through the
        // stored value rather than through the missing-key path.
        Attribute.Add((int)E_Attribute_Type.E_ADD_HP_BASIC, 0);
        Attribute.Add((int)E_Attribute_Type.E_ADD_ATK_BASIC, 0);
        Attribute.Add((int)E_Attribute_Type.E_ADD_DEF_BASIC, 0);
        // Only the first skill slot is filled from the table, and the other three stay 0.
        Skill[0] = cardData.Skill[0];
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="id">卡牌ID</param>
    /// <param name="level">卡牌等级</param>
    public CardInfo(int id, int level)
    {
        ID = id;
        Level = level;
        Skill = new int[4];
        if (Data.evolve > 1)
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_EVOLVE, 5 + Data.evolve * 5);
        }
        Attribute.Add((int)E_Attribute_Type.E_ATT_HP_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_ATK_PERCENT, 10000);
        Attribute.Add((int)E_Attribute_Type.E_ATT_DEF_PERCENT, 10000);
    }

    /// <summary>
    /// Builds a card from an SItemInfo record, copying its attribute list as sent and then filling
    /// gaps with defaults.
    /// </summary>
    public CardInfo(SItemInfo info,int bagID)
    {
        ID = info.ID;
        bagSlot = info.slot;
        BagID = bagID;
        Level = info.level;
        EXP = 0;
        // Dictionary.Add throws on a repeated key, so each attrID is expected at most once in
        // info.property. The E_ATT_EXP value is also mirrored into the EXP field.
        foreach (SItemAttributeInfo attribute in info.property)
        {
            if (attribute.attrID == (int)E_Attribute_Type.E_ATT_EXP)
            {
                EXP = (int)attribute.attrVal;
            }
            Attribute.Add((int)attribute.attrID, (int)attribute.attrVal);
        }
        // Default percent entries are added only when the record lacks them, so values sent in the
        // record take precedence.
        if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_HP_PERCENT))
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_HP_PERCENT, 10000);
        }
        if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_ATK_PERCENT))
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_ATK_PERCENT, 10000);
        }
        if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_DEF_PERCENT))
        {
            Attribute.Add((int)E_Attribute_Type.E_ATT_DEF_PERCENT, 10000);
        }
        if (Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_ADVANCE_LEVEL))
        {
            AdvanceLevel = Attribute[(int)E_Attribute_Type.E_ATT_ADVANCE_LEVEL];
        }
        Skill = new int[4];
        // curSkillMap keys are used as array indexes, so they must lie in 0–3 for the four-slot
        // Skill array.
        foreach (KeyValuePair<int, int> skill in info.curSkillMap)
        {
            Skill[skill.Key] = skill.Value;
        }
        SkillLearnMap = new Dictionary<int, SkillLearnInfo>();
        foreach (KeyValuePair<int, SItemSkillInfo> skill in info.skillInfoMap)
        {
            // The learn map is keyed by the map key divided by 100 in integer arithmetic; for
            // example, key 305 goes to slot 3. SetSkillCooldown derives the same slot from a skill
            // ID.
            SkillLearnMap.Add((int)skill.Key / 100, new SkillLearnInfo(skill.Value.skillID, skill.Value.cooldownTime));
        }
        foreach (KeyValuePair<int, SCardEquipInfo> equip in info.equipmentMap)
        {
            // SetEquipment sets each piece's owner, BagID and slot, and it relies on BagID having
            // been assigned above.
            SetEquipment(equip.Key, new EquipmentInfo(equip.Value));
        }
    }
    public int ID;

    public int BagID;
    public int bagSlot;
    public int Level;//等级
    public int AdvanceLevel;//进阶等级
    public int EXP;
    public int[] Skill;
    public Dictionary<int, EquipmentInfo> Equipments = new Dictionary<int, EquipmentInfo>();
    public Dictionary<int, int> Attribute = new Dictionary<int, int>();
    public Dictionary<int, SkillLearnInfo> SkillLearnMap = new Dictionary<int, SkillLearnInfo>();

    /// <summary>
    /// Appends " +N" when AdvanceLevel is positive, for example "Name +2". Zero or a negative value
    /// shows the bare name.
    /// </summary>
    public string CardName
    {
        get
        {
            if (AdvanceLevel <= 0)
            {
                return Data.Name;
            }
            return Data.Name + " +" + AdvanceLevel;
        }
    }

    /// <summary>
    /// This multiplier is applied in Hp, Atk and Def. It is 1 when there is no advance level or
    /// when GetDevilBloodData returns null, and otherwise it is the table's Range.
    /// </summary>
    public float Range
    {
        get
        {
            if (AdvanceLevel == 0)
            {
                return 1;
            }
            DevilBloodData devilBloodData = DataManager.Instance.GetDevilBloodData(this, false);
            if (devilBloodData != null)
            {
                return devilBloodData.Range;
            }
            return 1;
        }
    }

    /// <summary>
    /// The attribute value is passed to SyncTime.GetLeftTime. The card is blocked while that call
    /// reports positive seconds, and it is valid when the attribute is absent.
    /// </summary>
    public bool PVPValid
    {
        get 
        {
            if (Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_PVP_UNAVAILABLE))
            {
                if (SyncTime.GetLeftTime(Attribute[(int)E_Attribute_Type.E_ATT_PVP_UNAVAILABLE]).TotalSeconds > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Same rule as PVPValid, using the lost-island attribute.
    /// </summary>
    public bool LostIslandValid
    {
        get
        {
            if (Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_LOSTISLAND_UNAVAILABLE))
            {
                if (SyncTime.GetLeftTime(Attribute[(int)E_Attribute_Type.E_ATT_LOSTISLAND_UNAVAILABLE]).TotalSeconds > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// 最大等级
    /// </summary>
    public int MaxLevel
    {
        get
        {
            // 10 is the cap when no evolve attribute exists.
            if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ATT_EVOLVE))
            {
                return 10;
            }
            else
            {
                return Attribute[(int)E_Attribute_Type.E_ATT_EVOLVE];
            }
        }
    }

    /// <summary>
    /// 升级所需经验
    /// </summary>
    public int NeedExp
    {
        get
        {
            return GetNeedExp(Level);
        }
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public int Hp
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            // Example: percent 10000, base HP 200, Level 3, no equipment and Range 1 give 1.0 *
            // 200 * 1.16 * 1 * 1 = 232. The int cast truncates the float result, and item cards
            // return 0 above.
            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_HP_PERCENT] * 0.0001f) * Data.HP * (0.08f * (Level - 1) + 1f) * (1f + HpEquipment) * this.Range);
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int Atk
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_ATK_PERCENT] * 0.0001f) * Data.ATK * (0.08f * (Level - 1) + 1f) * (1 + AtkEquipment) * this.Range);
        }
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public int Def
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_DEF_PERCENT] * 0.0001f) * Data.DEF * (0.08f * (Level - 1) + 1f) * (1 + DefEquipment) * this.Range);
        }
    }

    /// <summary>
    /// Uses the same formulas as Hp, Atk and Def with the equipment term fixed at 0, giving the
    /// stats without gear.
    /// </summary>
    public int HpNoEquipment
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_HP_PERCENT] * 0.0001f) * Data.HP * (0.08f * (Level - 1) + 1f) * (1 + 0) * this.Range);
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int AtkNoEquipment
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_ATK_PERCENT] * 0.0001f) * Data.ATK * (0.08f * (Level - 1) + 1f) * (1 + 0) * this.Range);
        }
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public int DefNoEquipment
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            return (int)((Attribute[(int)E_Attribute_Type.E_ATT_DEF_PERCENT] * 0.0001f) * Data.DEF * (0.08f * (Level - 1) + 1f) * (1 + 0) * this.Range);
        }
    }

    /// <summary>
    /// 卡牌进阶等级
    /// </summary>
    public int EvolveLevel
    {
        get
        {
            // This is the table evolve value minus one, so evolve 1 gives 0.
            return Data.evolve - 1;
        }
    }

    /// <summary>
    /// 战力评价
    /// </summary>
    public int Power
    {
        get
        {
            if (Data.JobType == (int)EJob.Item) return 0;

            // Each stat adds its enhancement before weighting: HP is divided by 10, attack by
            // AttackDuration and defense by 2. The sum is then truncated and multiplied by Rarity
            // + Level. The HP and defense divisions are integer divisions.
            return (int)((Hp + HpEnhance) / 10 + (Atk + AtkEnhance) / Data.AttackDuration + (Def + DefEnhance) / 2) * (Data.Rarity + Level);
        }
    }
     
    /// <summary>
    /// 出售价格
    /// </summary>
    public int SellPrice
    {
        get
        {
            // The price rises by 5 for each level above 1, so Level 4 adds 15. ID must be in
            // ItemData as well as in CardData.
            return DataManager.Instance.ItemData[ID].Price + 5 * (Level - 1);
        }
    }

    /// <summary>
    /// 生命值强化
    /// </summary>
    public int HpEnhance
    {
        get
        {
            if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ADD_HP_BASIC))
            {
                return 0;
            }
            else
            {
                return Attribute[(int)E_Attribute_Type.E_ADD_HP_BASIC];
            }
        }
    }

    /// <summary>
    /// 攻击力强化
    /// </summary>
    public int AtkEnhance
    {
        get
        {
            if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ADD_ATK_BASIC))
            {
                return 0;
            }
            else
            {
                return Attribute[(int)E_Attribute_Type.E_ADD_ATK_BASIC];
            }
        }
    }

    /// <summary>
    /// 防御力强化
    /// </summary>
    public int DefEnhance
    {
        get
        {
            if (!Attribute.ContainsKey((int)E_Attribute_Type.E_ADD_DEF_BASIC))
            {
                return 0;
            }
            else
            {
                return Attribute[(int)E_Attribute_Type.E_ADD_DEF_BASIC];
            }
        }
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public float HpEquipment
    {
        get
        {
            // Bonuses from all equipped pieces are summed as fractions, and the stat getters apply
            // them as 1 + sum.
            float number = 0;
            foreach (KeyValuePair<int, EquipmentInfo> equipment in Equipments)
            {
                number += equipment.Value.Hp;
            }
            return number;
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public float AtkEquipment
    {
        get
        {
            float number = 0;
            foreach (KeyValuePair<int, EquipmentInfo> equipment in Equipments)
            {
                number += equipment.Value.Atk;
            }
            return number;
        }
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public float DefEquipment
    {
        get
        {
            float number = 0;
            foreach (KeyValuePair<int, EquipmentInfo> equipment in Equipments)
            {
                number += equipment.Value.Def;
            }
            return number;
        }
    }

    /// <summary>
    /// 获取卡牌数据
    /// </summary>
    public CardData Data
    {
        get
        {
            return DataManager.Instance.CardData[ID];
        }
    }

    /// <summary>
    /// 装备是否能够升级
    /// </summary>
    public bool EquipmentCanUpgrade
    {
        get
        {
            // Returns true as soon as any equipped piece reports CanUpgrade, and false when there
            // is no equipment.
            foreach (KeyValuePair<int, EquipmentInfo> euqipment in Equipments)
            {
                if (euqipment.Value.CanUpgrade)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 卡牌自身是否能够升级
    /// </summary>
    public bool CardCanUpgrade
    {
        get
        {
            // A card at MaxLevel cannot upgrade, and the check is for equality only.
            if (Level == MaxLevel)
            {
                return false;
            }
            int expGive = 0;
            // Adds, through SingleCardExp, the experience that every bag card below
            // E_CARDRECORD_LEVEL_5 rarity would give this card.
            foreach (KeyValuePair<int, CardInfo> cardInfo in PlayerInfomation.Instance.BagData)
            {
                if (cardInfo.Value.Data.Rarity < (int)E_CardTypeList.E_CARDRECORD_LEVEL_5)
                {
                    expGive += SingleCardExp(cardInfo.Value, this);
                }
            }
            // The comparison is strict, so when EXP plus the available experience equals NeedExp
            // the result is false.
            if ((EXP + expGive) > NeedExp)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 卡牌是否能够进阶
    /// </summary>
    public bool CardAugment
    {
        get
        {
            // A null result from GetDevilBloodData means no advance step is available.
            DevilBloodData devieldata = DataManager.Instance.GetDevilBloodData(this, true);
            if (null == devieldata)
            {
                return false;
            }
            // Each of the five material slots is checked only when both its item ID and its count
            // are nonzero. Any shortfall in BankBagData ends with false.
            if (devieldata.Evolvematerial1 != 0 && devieldata.Num1 != 0 && PlayerInfomation.Instance.BankBagData.GetNum(devieldata.Evolvematerial1) < devieldata.Num1)
            {
                return false;
            }
            if (devieldata.Evolvematerial2 != 0 && devieldata.Num2 != 0 && PlayerInfomation.Instance.BankBagData.GetNum(devieldata.Evolvematerial2) < devieldata.Num2)
            {
                return false;
            }
            if (devieldata.Evolvematerial3 != 0 && devieldata.Num3 != 0 && PlayerInfomation.Instance.BankBagData.GetNum(devieldata.Evolvematerial3) < devieldata.Num3)
            {
                return false;
            }
            if (devieldata.Evolvematerial4 != 0 && devieldata.Num4 != 0 && PlayerInfomation.Instance.BankBagData.GetNum(devieldata.Evolvematerial4) < devieldata.Num4)
            {
                return false; 
            }
            if (devieldata.Evolvematerial5 != 0 && devieldata.Num5 != 0 && PlayerInfomation.Instance.BankBagData.GetNum(devieldata.Evolvematerial5) < devieldata.Num5)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 根据此卡牌，计算得到某张卡得到的经验
    /// </summary>
    /// <param name="tCardInfo">某张卡</param>
    /// <param name="_cardInfo">特定卡</param>
    /// <returns>得到的经验</returns>
    public int SingleCardExp(CardInfo tCardInfo, CardInfo _cardInfo)
    {
        // tCardInfo is the card being consumed, and _cardInfo is the card receiving the
        // experience.
        int rarity = DataManager.Instance.CardData[tCardInfo.ID].Rarity;
        int evolve = DataManager.Instance.CardData[tCardInfo.ID].evolve;
        int exp = 0;
        if (tCardInfo.Data.JobType == (int)EJob.Item)//如果是物品卡，得到固定的经验
        {
            // Item cards return fixed amounts for three IDs. Any other item card leaves exp at 0,
            // so the result below is 0.
            if (tCardInfo.ID == 80001)
            {
                return 100;
            }
            else if (tCardInfo.ID == 80002)
            {
                return 300;
            }
            else if (tCardInfo.ID == 80003)
            {
                return 500;
            }
        }
        else if (tCardInfo.ID == _cardInfo.ID)//如果前后卡牌ID相同
        {
            exp = DataManager.Instance.CardlevelExp[rarity].SameID;
        }
        else if (DataManager.Instance.CardData[tCardInfo.ID].Element == DataManager.Instance.CardData[_cardInfo.ID].Element)//如果前后卡牌ElementType相同
        {
            exp = DataManager.Instance.CardlevelExp[rarity].SameAttr;
        }
        else//前后ElementType卡牌不相同
        {
            exp = DataManager.Instance.CardlevelExp[rarity].DiffAttr;
        }
        // Example: exp 50, rarity 3, Level 2 and evolve 2 give 50 * (3 + 0.1) = 155 after
        // truncation, then times 2 = 310. The truncation happens before the evolve factor is
        // applied.
        int finalExp = (int)(exp *(rarity + (tCardInfo.Level - 1) * 0.1f)) * evolve;
        return finalExp;
    }

    /// <summary>
    /// 卡牌能否进化
    /// </summary>
    /// <returns>true表示可以进化，false表示不可以进化</returns>
    public bool CardCanEvolve()
    {
        // Works on a copy of the bag's values, so the removals below never change BagData.
        List<CardInfo> temp = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        CardInfo _cardInfo = this;
        // The card cannot evolve when Data.Rarity is less than or equal to Data.evolve.
        if (Data.Rarity <= (EvolveLevel + 1))//当前卡稀有度小于ToEvolve卡稀有度
        {
            return false;
        }
        // Removing this card first stops it from counting as its own material.
        temp.Remove(_cardInfo);
        for (int i = 0; i < 3; ++i)//最多有三张材料卡
        {
            int id = _cardInfo.Data.EvolveMaterial[i];
            if (id <= 0)//如果这个ID不合法则退出（[0,2]中间不允许存在ID为0的卡片）
            {
                break;
            }
            CardInfo addCard = temp.Find(x => x.ID == id);
            if (addCard == null)//卡未找到，说明不能进化
            {
                return false;
            }
            // Each matched card is removed, so a recipe that names the same ID twice needs two
            // separate cards.
            temp.Remove(addCard);
        }
        return true;
    }

    /// <summary>
    /// 设置技能冷却时间
    /// </summary>
    /// <param name="skillID">技能id</param>
    /// <param name="cooldown">冷却时间</param>
    public void SetSkillCooldown(int skillID, long cooldown)
    {
        // Integer division maps a skill ID to its learn-map slot, for example 305 to 3. The slot
        // must already exist in SkillLearnMap or the indexer throws.
        int skill_slot = skillID / 100;
        SkillLearnMap[skill_slot].ID = skillID;
        SkillLearnMap[skill_slot].Cooldown = cooldown;
    }

    /// <summary>
    /// 装备
    /// </summary>
    /// <param name="part">槽</param>
    /// <param name="info">装备信息</param>
    public void SetEquipment(int part, EquipmentInfo info)
    {
        // The piece is linked back to this card and given its bag and slot before it is stored.
        // The indexer replaces any piece already in that slot.
        info.OwnerCard = this;
        info.BagID = BagID;
        info.bagSlot = part;
        Equipments[part] = info;
    }

    /// <summary>
    /// 获取需要经验
    /// </summary>
    /// <param name="level">卡牌等级</param>
    /// <returns>需要经验值</returns>
    public static int GetNeedExp(int level)
    {
        // Indexes ExpData by level, and NeedExp calls this with the current Level.
        return DataManager.Instance.ExpData[level];
    }
}
