/*
 * WriteStream and ReadStream mirror each other field for field: card ID, level, flag, then three
 * lists of attributes, skill pairs and equipment, each preceded by its Int32 count. A null list is
 * written as count 0 and read back as an empty one, so a round trip turns nulls into empty
 * collections.
 */
using System.Collections.Generic;
using System.IO;

namespace TheGate
{
    // An agent record of the replay header: the same fields, in the same order, as SAgentInfo.Write puts on the wire.
    public class SAgentInfoWriter
    {
        public static void WriteStream(SAgentInfo info, BinaryWriter writer)
        {
            writer.Write(info.cardID);
            writer.Write(info.level);
            writer.Write(info.flag);
            // ReadStream reads attrID with ReadByte and attrVal with ReadUInt32, so these writes
            // must come out as one and four bytes.
            writer.Write(info.property == null ? 0 : info.property.Count);
            if (info.property != null)
            {
                foreach (SItemAttributeInfo attr in info.property)
                {
                    writer.Write(attr.attrID);
                    writer.Write(attr.attrVal);
                }
            }
            writer.Write(info.curSkillMap == null ? 0 : info.curSkillMap.Count);
            if (info.curSkillMap != null)
            {
                // Pairs go out in the map's enumeration order; reading assigns by key, so a
                // repeated key would keep its last value.
                foreach (KeyValuePair<int, int> kv in info.curSkillMap)
                {
                    writer.Write(kv.Key);
                    writer.Write(kv.Value);
                }
            }
            writer.Write(info.equipmentMap == null ? 0 : info.equipmentMap.Count);
            if (info.equipmentMap != null)
            {
                foreach (KeyValuePair<int, SCardEquipInfo> kv in info.equipmentMap)
                {
                    writer.Write(kv.Key);
                    writer.Write(kv.Value.equipID);
                    writer.Write(kv.Value.equipLevel);
                }
            }
        }

        public static void ReadStream(SAgentInfo info, BinaryReader reader)
        {
            info.cardID = reader.ReadInt32();
            info.level = reader.ReadInt32();
            info.flag = reader.ReadUInt32();
            info.property = new vectorSItemAttributeInfos();
            // The count read first drives the loop; zero or a negative count reads no entries.
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                SItemAttributeInfo attr = new SItemAttributeInfo();
                attr.attrID = reader.ReadByte();
                attr.attrVal = reader.ReadUInt32();
                info.property.Add(attr);
            }
            info.curSkillMap = new mapIntInt();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                int key = reader.ReadInt32();
                info.curSkillMap[key] = reader.ReadInt32();
            }
            info.equipmentMap = new CardEquipMap();
            for (int i = reader.ReadInt32(); i > 0; i--)
            {
                int key = reader.ReadInt32();
                SCardEquipInfo equip = new SCardEquipInfo();
                equip.equipID = reader.ReadInt32();
                equip.equipLevel = reader.ReadInt32();
                info.equipmentMap[key] = equip;
            }
        }
    }
}
