///-------------------------------------------------------------------------------------------------
/// Class:      EquipmentInfo
/// Description:    装备信息
///-------------------------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Describes one equipment piece or a fragment of one. ID names the whole equipment used for stat
/// rows, while IDReal keeps the item actually held, which is used for price lookups.
/// </summary>
public class EquipmentInfo
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public EquipmentInfo() { }

	public EquipmentInfo(SItemInfo info,int _bagID)
	{
        // For a fragment item, ID switches to the merged equipment's ID, and FragmentMax is read
        // from the fragment's own item row; otherwise ID and IDReal are the same.
        if (DataManager.Instance.ItemData[info.ID].ItemType == GameEnum.SplitEquipment)
        {
            ID = DataManager.Instance.ItemData[info.ID].MergeId;
            IsFragment = true;
            FragmentCount = info.count;
            FragmentMax = DataManager.Instance.ItemData[info.ID].MaxNumber;
            IDReal = info.ID;

        }
        else
        {
            ID = info.ID;
            IDReal = ID;
            FragmentMax = DataManager.Instance.ItemData[ID].MaxNumber;
        }

        Level = info.level;
        BagID = _bagID;
        bagSlot = info.slot;
        // MaxLevel grows by five per rarity step, so rarity 2 gives 2*5+5 = 15. If the lookup
        // throws, the error is logged and MaxLevel keeps its default of 10.
        try
        {
            MaxLevel = DataManager.Instance.EquipmentData[ID].Rarity * 5 + 5;
        }
        catch (Exception)
        {
            LogManager.Log_Error("Error ID:" + ID);
        }

    }
    /// <summary>
    /// This constructor skips the item table, so the fragment fields stay at zero and BagID and
    /// bagSlot are not set.
    /// </summary>
    public EquipmentInfo(SCardEquipInfo info)
    {
        ID = info.equipID;
        IDReal = ID;
        Level = info.equipLevel;
        MaxLevel = DataManager.Instance.EquipmentData[ID].Rarity * 5 + 5;
    }
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="_id">ID</param>
    public EquipmentInfo(int _id)
    {
        if (DataManager.Instance.ItemData[_id].ItemType == GameEnum.SplitEquipment)
        {
            ID = DataManager.Instance.ItemData[_id].MergeId;
            IsFragment = true;
            // A fragment built this way counts as a single piece.
            FragmentCount = 1;
            FragmentMax = DataManager.Instance.ItemData[_id].MaxNumber;
            IDReal = _id;

        }
        else
        {
            ID = _id;
            IDReal = _id;
            FragmentMax = DataManager.Instance.ItemData[ID].MaxNumber;
        }

        Level = 1;
        MaxLevel = DataManager.Instance.EquipmentData[ID].Rarity * 5 + 5;
    }
    /// <summary>
    /// Works like the ID-only constructor but uses the caller's level, which Data uses to pick the
    /// level row.
    /// </summary>
    public EquipmentInfo(int _id, int _Level)
    {
        if (DataManager.Instance.ItemData[_id].ItemType == GameEnum.SplitEquipment)
        {
            ID = DataManager.Instance.ItemData[_id].MergeId;
            IsFragment = true;
            FragmentCount = 1;
            FragmentMax = DataManager.Instance.ItemData[_id].MaxNumber;
            IDReal = _id;

        }
        else
        {
            ID = _id;
            IDReal = _id;
            FragmentMax = DataManager.Instance.ItemData[ID].MaxNumber;
        }

        Level = _Level;
        MaxLevel = DataManager.Instance.EquipmentData[ID].Rarity * 5 + 5;
    }
    /// <summary>
    /// 装备id
    /// </summary>
    public int IDReal;



    /// <summary>
    /// 装备ID
    /// </summary>
    public int ID;
    public int BagID;
    public int bagSlot;
    /// <summary>
    /// This default is kept only by the parameterless constructor or when the rarity lookup fails.
    /// </summary>
    public int MaxLevel = 10;
    public int Level = 1;

    private int[] Skill;
    public CardInfo OwnerCard;

    /// <summary>
    /// 是否是碎片
    /// </summary>
    public bool IsFragment;

    /// <summary>
    /// 碎片数量
    /// </summary>
    public int FragmentMax { get; private set; }

    /// <summary>
    /// The number of pieces held, which is compared against FragmentMax to decide whether
    /// compounding is allowed.
    /// </summary>
    public int FragmentCount;

    /// <summary>
    /// 装备技能列表
    /// </summary>
    public int[] SkillList
    {
        get
        {
            return Data.Skill;
        }
    }

    /// <summary>
    /// 是否满级
    /// </summary>
    public bool IsMaxLevel
    {
        get
        {
            // Full level here means the current level row has no next ID; MaxLevel is not
            // consulted.
            return Data.NextID == 0;
        }
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public float Hp
    {
        get
        {
            return Data.HPRise;
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public float Atk
    {
        get
        {
            return Data.ATKRise;
        }
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public float Def
    {
        get
        {
            return Data.DEFRise;
        }
    }

    /// <summary>
    /// 得到装备数据
    /// </summary>
    public EquipmentData Data
    {
        get
        {
            // Each level has its own row at ID + Level - 1, so ID 20 at level 3 reads row 22. A
            // missing row is logged, and a fixed fallback row is returned.
            if(!DataManager.Instance.EquipmentData.ContainsKey(ID + Level - 1))
            {
                Debug.LogError("EquipmentData structure is Error ID:" + ID + "  Level:" + Level);
                return DataManager.Instance.EquipmentData[500100];
            }
            return DataManager.Instance.EquipmentData[ID + Level - 1];
        }
    }

    /// <summary>
    /// 出售价格
    /// </summary>
    public int SellPrice
    {
        get
        {
            // A fragment sells per piece, so a price of 10 with 4 pieces gives 40.
            if (IsFragment)
                return DataManager.Instance.ItemData[IDReal].Price * FragmentCount;
            return DataManager.Instance.ItemData[IDReal].Price;
        }
    }

    /// <summary>
    /// 能否升级
    /// </summary>
    public bool CanUpgrade
    {
        get
        {
            if (Level == MaxLevel)
            {
                return false;
            }

            if (IsFragment)
            {
                return false;
            }

            // Entries with a key of zero or less are skipped. Every other material must be held in
            // at least the listed amount, and a list with no valid entries allows the upgrade.
            foreach (KeyValuePair<int, int> upgradeMaterial in Data.UpgradeMaterial)
            {
                if (upgradeMaterial.Key <= 0)
                {
                    continue;
                }

                if (PlayerInfomation.Instance.BankBagData.GetNum(upgradeMaterial.Key) < upgradeMaterial.Value)
                {
                    return false;
                }


            }
            
            return true;
        }
    }

    /// <summary>
    /// 能否合成
    /// </summary>
    public bool CanCompound
    {
        get
        {
            if (!IsFragment)
                return false;
            // Needs an exact match, so 5 of 5 pieces allows compounding while 4 or 6 of 5 does
            // not.
            if (FragmentCount == FragmentMax)
                return true;
            else
                return false;
        }
    }
}
