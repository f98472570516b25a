/*
 * Builds the client's outgoing requests to the game server, one static method per request, each
 * returning its own newly allocated Packet. No method keeps or shares state, so the builders can
 * be called in any order and a returned packet is never changed by a later call. Every method uses
 * the same frame: a zero int placeholder for the length, a short type written as 0, an int
 * constant that tells the requests apart, then the method's arguments in parameter order. After
 * the last write the length is computed from used_size minus the 6 header bytes and patched back
 * into offset 0. Nothing is sent here; callers get the finished Packet.
 */
using System;

/// <summary>
/// The class holds no fields. To add a request, copy the frame exactly: the two header writes
/// first, then the identifier, then the payload, and the size calculation last. The type short is 0
/// in every method, so the int constant after the header is the only thing that separates one
/// request from another.
/// </summary>
public class ProtocolGame_SendRequest
{

    /// 요청 토큰
    public static Packet RequestToken(string account,  int usertype)
    {
        // A new Packet is made on every call, so a caller can hold or queue the result without
        // another builder call touching it.
        Packet pk = new Packet();
        int pkSize = 0; 
        // The length is not known until the payload is written, so a zero int reserves its slot at
        // the very start. Without this write the identifier would sit at offset 0 and the later
        // Patch would overwrite it.
        pk.WriteInt(pkSize);
        short pkType = 0;
        // The short is written as 0 here and in every other builder. Together with the int above
        // it, it forms the header that the size line subtracts as 6, which matches a 4-byte int
        // plus a 2-byte short. The byte counts in the examples below assume the same C# widths: 1
        // for byte, 4 for int and uint, 8 for long.
        pk.WriteShort(pkType);
        // Request identifier constant. It is the first 4 bytes counted in the length, ahead of
        // account and usertype.
        pk.WriteInt(1790795016);
        pk.WriteString(account);
        pk.WriteInt(usertype);
        // used_size counts every byte written so far, so subtracting the 6 header bytes leaves the
        // identifier plus the payload. This line must stay after the last write, or any field
        // written later is left out of the length.
        pkSize = pk.used_size - 6;
        // 0 is the offset of the placeholder int written first, so the computed length goes into
        // the reserved header slot.
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 유저로그인
    public static Packet UserLogin(string account,  int usertype,  string token,  int clientType)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // The fields follow in parameter order with no tags between them: account, usertype,
        // token, clientType. The layout is defined only by this order, so reordering these writes
        // changes what the receiver decodes.
        pk.WriteInt(216072932);
        pk.WriteString(account);
        pk.WriteInt(usertype);
        pk.WriteString(token);
        pk.WriteInt(clientType);
        // Two strings of any length are counted here through used_size, so the length needs no
        // per-string arithmetic.
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 유저로그아웃
    public static Packet UserLogout()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent. used_size ends at 6 + 4 = 10, and the patched length is 10
        // - 6 = 4.
        pk.WriteInt(388370667);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 유저계정생성(닉네임 생성)
    public static Packet UserCreateAccount(string nickname)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(243043076);
        // The nickname is the whole payload. Its byte count depends on how Packet.WriteString
        // encodes it, and the size line below picks that up through used_size.
        pk.WriteString(nickname);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 복귀유저 신청
    public static Packet UserNeedRecoverFight(bool flag)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1451423879);
        // The flag is written by WriteBool, whose width Packet decides. used_size reflects that
        // width, so the length needs no manual adjustment.
        pk.WriteBool(flag);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 닉네임 바꾸기
    public static Packet RenameNickname(string nickname)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(2069459166);
        // Same single-string layout as UserCreateAccount; the two differ only in the identifier
        // constant above.
        pk.WriteString(nickname);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구초대 코드사용
    public static Packet InviteFriendCode(string friendcode)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(338688886);
        // Also a single-string payload. The code is written as passed in, with no trimming or
        // checking before the write.
        pk.WriteString(friendcode);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 튜토리얼 넘어가는 기능
    public static Packet SetPlayerTutorial(uint tutorial)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(713506595);
        // The tutorial value is written unsigned. The packet is 6 + 4 + 4 = 14 bytes and the
        // patched length is 8.
        pk.WriteUint(tutorial);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    

    /// 일반게임 시작
    public static Packet CreateMissionGame(int mapID,  int mode, string friendaccount)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(212467816);
        // The two fixed 4-byte ints, mapID and mode, come before the variable-length friend
        // account string. Because of that, their offsets do not depend on the string's content.
        pk.WriteInt(mapID);
        pk.WriteInt(mode);
        pk.WriteString(friendaccount);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 게임 나가기(결과 실패 첫턴 GameOver처리)
    public static Packet LeaveGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, giving a 4-byte length. CreatePvPGame, StartPvPGame and
        // QuitPvPGame below have the same shape.
        pk.WriteInt(1886710663);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가위바위보 게임 시작
    public static Packet CreateSmallGame(ESmallGameType gametype,  int ticketID,  int region)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(475444387);
        // The enum value is serialized by ESmallGameType's own static Write, so its width is set
        // there and not here. ticketID and region follow right after it.
        ESmallGameType.Write(pk, gametype);
        pk.WriteInt(ticketID);
        pk.WriteInt(region);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가위바위보 게임 오픈
    public static Packet StartSmallGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // No parameter links this packet to an earlier CreateSmallGame call; it carries only the
        // header and the identifier.
        pk.WriteInt(1484197625);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가위바위보 게임 중지
    public static Packet QuitSmallGame( vectorInt CardIndexList)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(576661828);
        // vectorInt.Write serializes the whole index list, and the framing of its count and
        // elements belongs to that helper. The size line that follows covers whatever the helper
        // wrote.
        vectorInt.Write(pk,  CardIndexList);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP시작
    public static Packet CreatePvPGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent. The 6-byte header plus this int make a 10-byte packet.
        pk.WriteInt(1352717898);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// PvP전투시작
    public static Packet StartPvPGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Differs from CreatePvPGame only in the identifier constant; neither has a payload.
        pk.WriteInt(2103100784);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP게임중지(Forfeit)
    public static Packet QuitPvPGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // No argument names which PvP game to leave; the packet holds only the header and the
        // identifier.
        pk.WriteInt(1379002659);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP상대검색
    public static Packet RequestPvPOpponent()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // An opponent search with no criteria from the caller; any selection happens on the
        // receiving side.
        pk.WriteInt(1475557618);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP공격팀,수비팀 셋팅(카드슬롯,친구카드슬롯)
    public static Packet SetPvPAttackCard( vectorPvPAttackCard cardList,  vectorSPvPFriendCard friendcardList)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1975379366);
        // Two lists are written back to back: the attack cards through vectorPvPAttackCard.Write,
        // then the friend cards through vectorSPvPFriendCard.Write. The second list starts
        // wherever the first one ends, so the order of these two calls is part of the layout.
        vectorPvPAttackCard.Write(pk,  cardList);
        vectorSPvPFriendCard.Write(pk,  friendcardList);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP랭킹요청
    public static Packet RequestPvPRank()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length, like the boss and event rank requests
        // that follow.
        pk.WriteInt(22270525);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 보스랭킹보기(보스, 친구보스), 나가기하기위함
    public static Packet RequestBossRank()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // A rank request without a boss argument, unlike RequestWorldBossRank below, which sends a
        // boss ID.
        pk.WriteInt(1506193730);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 이벤트랭킹
    public static Packet RequestEventRank()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the packet is 10 bytes.
        pk.WriteInt(119213061);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 월드보스 랭킹 요청
    public static Packet RequestWorldBossRank(long bossDBID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(243026082);
        // bossDBID is a 64-bit long. The packet is 6 + 4 + 8 = 18 bytes and the patched length is
        // 12.
        pk.WriteLong(bossDBID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 공격전 상대 찾기
    public static Packet RevengePvPOpponent(long defencereportID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1099907683);
        // Same long-only layout as RequestWorldBossRank, keyed here by a defence report ID.
        pk.WriteLong(defencereportID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전초기지 신청
    public static Packet CreateIslandGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent. The create, start and quit island builders differ only in
        // this constant.
        pk.WriteInt(514690525);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전초기지전쟁 시작하기
    public static Packet StartIslandGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // No parameter ties this start to the game created by CreateIslandGame; it carries the
        // identifier only.
        pk.WriteInt(1664862175);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전초기지전쟁 포기
    public static Packet QuitIslandGame()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the packet is 10 bytes.
        pk.WriteInt(889273408);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전초전공격팀셋팅(출격카드)
    public static Packet SetIslandAttackCard( vectorPvPAttackCard cardList)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(898915429);
        // Uses the same attack card vector writer as SetPvPAttackCard but, unlike it, sends no
        // friend card list.
        vectorPvPAttackCard.Write(pk,  cardList);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전초기지전쟁에서 패배하여 섬을 파괴하는 요청
    public static Packet ResetLostIsland()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; no island or game is named in the packet.
        pk.WriteInt(1404073554);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가방리스트
    public static Packet RequestBagInfo()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length.
        pk.WriteInt(272573989);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 아이템구매(캐쉬제외)
    public static Packet BuyItem(SBuyItemInfo info)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1490811199);
        // SBuyItemInfo writes its own fields through its static Write. Changing that struct's
        // writer also changes the layout of this packet and of BuyCardBag.
        SBuyItemInfo.Write(pk, info);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가챠카드구매 (캐쉬만)
    public static Packet BuyCardBag(SBuyItemInfo info,  int isGacha10)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(227777932);
        SBuyItemInfo.Write(pk, info);
        // isGacha10 is written as an int after the purchase info, not as a bool. Whatever integer
        // the caller passes goes out unchanged.
        pk.WriteInt(isGacha10);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 아이템판매
    public static Packet SaleItem(byte bagID,  vectorInt slotVec)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1751587804);
        // bagID is one byte from WriteByte, placed before the slot list. The vector follows
        // immediately, so it starts at offset 11 from the packet start.
        pk.WriteByte(bagID);
        vectorInt.Write(pk,  slotVec);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 아이템버리기
    public static Packet DelItem(byte bagID,  uint slot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(634009508);
        // A byte bag and a uint slot: 6 + 4 + 1 + 4 = 15 bytes in total, and the patched length is
        // 9.
        pk.WriteByte(bagID);
        pk.WriteUint(slot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 아이템교체하기(slot바뀜, 장착중인카드면 스킬도 변경)
    public static Packet SwapItem(byte srcbagID,  uint srcslot,  byte dstbagID,  uint dstslot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1646794764);
        // The source pair comes first, then the destination pair, each a byte bag and a uint slot.
        // used_size reaches 20 and the patched length is 14. Swapping the arguments swaps source
        // and destination in the packet.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        pk.WriteByte(dstbagID);
        pk.WriteUint(dstslot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 카드 레벨업 (DstslotList정보는 삭제됨)
    public static Packet LevelUpCard(byte srcbagID,  uint srcslot,  vectorInt dstslots)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1647581017);
        // The card being levelled is addressed by a byte bag and a uint slot. The dstslots vector
        // follows that address.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        vectorInt.Write(pk,  dstslots);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 슈퍼레어 카드교환
    public static Packet ExchangeSuperRareCard( vectorInt cardSlots)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(474983780);
        // Only the slot vector is sent, with no bag byte, unlike LevelUpCard and EvolveCard, which
        // put a bag and slot in front of their vectors.
        vectorInt.Write(pk,  cardSlots);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 카드 엑티브스킬 장착
    public static Packet EquipCardSkill(byte srcbagID,  uint srcslot,  uint cardslot,  int skillID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1053954215);
        // Layout: byte bag, uint srcslot, uint cardslot, int skillID. That is 13 payload bytes
        // after the identifier, so used_size is 23 and the patched length is 17.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        pk.WriteUint(cardslot);
        pk.WriteInt(skillID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 스킬레벨업
    public static Packet LevelUpSkill(byte srcbagID,  uint srcslot,  int skillID,  bool skipCooldown)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1524107484);
        // skipCooldown is written last through WriteBool. It comes after the 1 + 4 + 4 bytes of
        // bag, slot and skill ID.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        pk.WriteInt(skillID);
        pk.WriteBool(skipCooldown);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 스킬 쿨타임 가속
    public static Packet SpeedUpSkillCooldown(byte srcbagID,  uint srcslot,  int skillID,  ESkillSpeedUpType speedUpType)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(114981624);
        // Same bag, slot and skill prefix as LevelUpSkill. ESkillSpeedUpType.Write fills the last
        // position, where LevelUpSkill writes its bool.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        pk.WriteInt(skillID);
        ESkillSpeedUpType.Write(pk, speedUpType);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 악마의열매 사용
    public static Packet UseDevilFruit( vectorSDevilFruitInfos devilFruitlist,  byte dstbagID,  uint dstslot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(435033365);
        // The fruit list comes first and the destination bag and slot follow it. This is the
        // reverse of the card requests, where the address comes before the vector.
        vectorSDevilFruitInfos.Write(pk,  devilFruitlist);
        pk.WriteByte(dstbagID);
        pk.WriteUint(dstslot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 아이템사용
    public static Packet UseItem(byte bagID,  uint slot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1812116768);
        // Same byte-plus-uint layout as DelItem, 15 bytes in total; only the identifier differs.
        pk.WriteByte(bagID);
        pk.WriteUint(slot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 직업진화
    public static Packet EvolveCard(byte srcbagID,  uint srcslot,  vectorInt slotlist)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(571363527);
        // EvolveCard, AdvanceCard and WakeCard share one layout: byte bag, uint slot, then a
        // vectorInt. Only their identifier constants tell them apart.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        vectorInt.Write(pk,  slotlist);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 각성
    public static Packet AdvanceCard(byte srcbagID,  uint srcslot,  vectorInt slotlist)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Shares its doc summary with WakeCard below, but the identifier constant differs, so the
        // two go out as separate requests.
        pk.WriteInt(791579144);
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        vectorInt.Write(pk,  slotlist);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 각성
    public static Packet WakeCard(byte srcbagID,  uint srcslot,  vectorInt slotlist)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Same three-field layout as EvolveCard and AdvanceCard, with its own identifier.
        pk.WriteInt(1235684326);
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        vectorInt.Write(pk,  slotlist);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 세트카드 보상 받기
    public static Packet GetCardSetReward(int ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1151604977);
        // A single int payload. used_size is 14 and the patched length is 8.
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP공격횟수 구매
    public static Packet BuyPvpNum(int pvpNum)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(924987612);
        // pvpNum is written as given. Nothing here checks its range, so zero or negative counts
        // reach the packet unchanged.
        pk.WriteInt(pvpNum);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// PvP공격쿨타임 초기화 캐쉬
    public static Packet SpeedUpCardPvPCooldown(byte srcbagID,  uint srcslot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1631355337);
        // The card is addressed only by a byte bag and a uint slot, giving a 15-byte packet.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 장비착용/SfotCurency사용(내가 가진 정보로 타입이 바뀜) PutOnEquip(byte destBagID,  uint destSlot, EEquipmentPart destEquipPart,  int equipSlot)
    public static Packet PutOnEquip(byte destBagID, uint destSlot, EEquipmentPart destEquipPart, int equipSlot)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(2018318160);
        pk.WriteByte(destBagID);
        pk.WriteUint(destSlot);

        EEquipmentPart.Write(pk, destEquipPart);
        // equipSlot is a signed int while destSlot is a uint, so the two slot values have
        // different types in the packet. Both the enum part and this int follow the 5 bytes of bag
        // and slot.
        pk.WriteInt(equipSlot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 채팅요청
    public static Packet ChatRequest(EChatType chatType,  string targetName,  string chatMsg)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(657265013);
        // The chat type goes first through EChatType.Write, then two strings, the target name
        // before the message. Both strings are always written, so a chat with no target still
        // sends a targetName value.
        EChatType.Write(pk, chatType);
        pk.WriteString(targetName);
        pk.WriteString(chatMsg);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구리스트요청
    public static Packet GetRelationData()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the friend list request takes no paging or filter
        // arguments.
        pk.WriteInt(2129363878);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구신청
    public static Packet ApplyFriend(string nickName)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1462808802);
        // Names the other player by nickname. AcceptFriend, RefuseFriend, GiveEnergy, GetEnergy
        // and DeleteFriend below name them by account instead.
        pk.WriteString(nickName);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구수락
    public static Packet AcceptFriend(string account)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(487154416);
        // Single account string; RefuseFriend uses the same layout with a different identifier.
        pk.WriteString(account);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구거절
    public static Packet RefuseFriend(string account)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1381423120);
        // Same layout as AcceptFriend, one account string.
        pk.WriteString(account);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 일일행동력 주기(호미집에서 사용)
    public static Packet GiveEnergy(string account,  int energy)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1425849399);
        pk.WriteString(account);
        // The energy amount follows the account string and is sent as passed, with no check in
        // this method.
        pk.WriteInt(energy);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 행동력받기
    public static Packet GetEnergy(string account)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1511170328);
        // One account string and no amount, unlike GiveEnergy.
        pk.WriteString(account);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
        
    /// 친구 삭제
    public static Packet DeleteFriend(string account)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(12048803);
        // One account string; the payload length depends only on how WriteString encodes it.
        pk.WriteString(account);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 랜덤 유저 리스트 가져오기
    public static Packet GetRandFriendList()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the caller sets no list size.
        pk.WriteInt(647837229);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
       
    /// 특정유저 정보가져오기
    public static Packet GetCharInfoByNickname(string nickName)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(124313745);
        // Looks up a player by nickname string, the same single-string layout as
        // GetLeaderboardDetailInfo.
        pk.WriteString(nickName);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
             
    /// 친구카드 쿨타임 초기화
    public static Packet SkipFriendCardCooldown(string friendAccount)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1754402074);
        // One friend account string; the packet does not name which card's cooldown is affected.
        pk.WriteString(friendAccount);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편보내기
    public static Packet SendMail(SMailInfo mailInfo,  vectorInt itemSlotVec)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(556837537);
        // SMailInfo.Write serializes the mail itself and the attached item slots follow as a
        // vectorInt. The vector helper is called even when no items are attached, so its encoding
        // of an empty list always ends the packet.
        SMailInfo.Write(pk, mailInfo);
        vectorInt.Write(pk,  itemSlotVec);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 우편삭제
    public static Packet DeleteMail(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1464662328);
        // The mail is addressed by a long ID, 18 bytes in total. OpenMail, GetMailKarma,
        // GetMailCrystal, GetMailAllItems and GetMailAll use this same layout and differ only in
        // the identifier.
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편열기
    /// OpenMail
    public static Packet OpenMail(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1596511463);
        // Same long-only layout as DeleteMail.
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 우편의 카르마 가져오기
    /// GetMailKarma
    public static Packet GetMailKarma(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1080210297);
        // Same long-only layout as DeleteMail.
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편의 크리스탈 가져오기
    /// GetMailCrystal
    public static Packet GetMailCrystal(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(576198575);
        // Same long-only layout as DeleteMail.
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 우편의 아이템 삭제
    /// DeleteMailItem
    public static Packet DeleteMailItem(long mailID,  int itemSlotID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1581735963);
        // A long mailID, then an int itemSlotID: 6 + 4 + 8 + 4 = 22 bytes, and the patched length
        // is 16.
        pk.WriteLong(mailID);
        pk.WriteInt(itemSlotID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편의 아이템 가져오기
    /// GetMailItem
    public static Packet GetMailItem(long mailID,  int itemSlotID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(430292182);
        // Same long-plus-int layout as DeleteMailItem, again 22 bytes.
        pk.WriteLong(mailID);
        pk.WriteInt(itemSlotID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편의 전체 아이템 가져오기
    /// GetMailAllItems
    public static Packet GetMailAllItems(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Mail ID only, with no item slot, unlike GetMailItem.
        pk.WriteInt(1092765274);
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편의 전체 가져오기
    /// GetMailAll
    public static Packet GetMailAll(long mailID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Mail ID only, the same 18-byte shape as GetMailAllItems.
        pk.WriteInt(1019512650);
        pk.WriteLong(mailID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 우편함 목록받기
    /// GetPlayerMail
    public static Packet GetPlayerMail()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the mailbox request takes no paging.
        pk.WriteInt(612896876);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 보스목록
    public static Packet GetBossList()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length.
        pk.WriteInt(679083919);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 공격주기(보스, 친구보스)
    public static Packet KillBoss(long bossDBID,  string friendaccount,  EBossAttackType bossAttackType)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1287425865);
        // The boss ID long, the friend account string, then the attack type through
        // EBossAttackType.Write. The enum comes after the variable-length string, so its offset
        // depends on the account's encoded length.
        pk.WriteLong(bossDBID);
        pk.WriteString(friendaccount);
        EBossAttackType.Write(pk, bossAttackType);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 친구보스 이벤트 생성하기 
    public static Packet CreateFriendBoss(EBossType bossType)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1980349677);
        // The boss type is the whole payload, and its width is set by EBossType.Write.
        EBossType.Write(pk, bossType);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 보스 정찰하기 (캐쉬)
    public static Packet CreateBossRevenge()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; no boss is named in the packet.
        pk.WriteInt(432969359);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 요일 보상극장 RequestDayReward
    public static Packet RequestDayReward()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent. The Patch call here works exactly as in the other builders
        // despite the trailing space.
        pk.WriteInt(1003781258);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0); 
        return pk;
    }

    /// 요일 보상극장 GetDayReward
    public static Packet GetDayReward()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; no day is passed, unlike the requests that carry an ID.
        pk.WriteInt(1775506231);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 요일 보상 특정 요일의 보상 선물  dayRewardRandomItemReq
    public static Packet dayRewardRandomItemReq()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the day is not part of the packet.
        pk.WriteInt(1988326479);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 레벨업 보상 받기
    public static Packet GetLevelupReward()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; no level is passed in.
        pk.WriteInt(184103522);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }    
    
    /// 몬스터 느낌표
    /// GetSendHopeEveryDay
    public static Packet GetSendHopeEveryDay()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length.
        pk.WriteInt(990359221);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전장리포트 조회 (최대 10개까지만 리포트,  returnflag)
    public static Packet ReadBattlefieldReport(long  id,  bool  attack)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(99405642);
        // The report id as a long, then the attack flag through WriteBool, which is the last
        // field.
        pk.WriteLong(id);
        pk.WriteBool(attack);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 카드상점정보 획득
    public static Packet RequestPlayerShopInfo(int eType)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(428286030);
        // eType is a plain int and not an enum with its own Write helper, so any integer passes
        // straight into the packet.
        pk.WriteInt(eType);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 월간카드 구매
    public static Packet BuyVIPRequest(int month)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1485119082);
        // The month count is one int, giving a 14-byte packet.
        pk.WriteInt(month);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }  
    
    /// 7일간 무료 월간카드 구매
    public static Packet BuyFreeVIPRequest()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the free purchase takes no duration argument.
        pk.WriteInt(1251121762);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }    

    /// 핑 request
    public static Packet Ping()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // The smallest frame in this class, header and identifier only, 10 bytes, built anew on
        // each call.
        pk.WriteInt(1563151400);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 범용 request - 일단 주문하기를 통해서만 사용가능합니다.
    public static Packet Extend(EExtendType extendtype)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1986304628);
        // The only payload is the extend type, written through EExtendType.Write.
        EExtendType.Write(pk, extendtype);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// Pvp 리더보드
    public static Packet RequestPvPLeaderboard(ELeaderboardType  leaderboardType,  int  startRank,  int  endRank)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(682175208);
        // The leaderboard type, then the start and end rank ints. The range is sent as given, with
        // no check that startRank is not above endRank.
        ELeaderboardType.Write(pk, leaderboardType);
        pk.WriteInt(startRank);
        pk.WriteInt(endRank);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }


    /// 이벤트 리더보드
    public static Packet RequestEventLeaderboard(ELeaderboardType  leaderboardType,  int  startRank,  int  endRank)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(393651840);
        // Same field layout as RequestPvPLeaderboard; only the identifier differs.
        ELeaderboardType.Write(pk, leaderboardType);
        pk.WriteInt(startRank);
        pk.WriteInt(endRank);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 보스 리더보드
    public static Packet RequestBossLeaderboard(ELeaderboardType  leaderboardType,  int  startRank,  int  endRank)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1825931295);
        // Same field layout as RequestPvPLeaderboard; only the identifier differs.
        ELeaderboardType.Write(pk, leaderboardType);
        pk.WriteInt(startRank);
        pk.WriteInt(endRank);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 월드보스 랭킹 리더보드
    public static Packet RequestWorldBossLeaderboard(ELeaderboardType  leaderboardType, long bossDBID, int  startRank,  int  endRank)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(990576959);
        ELeaderboardType.Write(pk, leaderboardType);
        // bossDBID sits between the leaderboard type and the rank range. This layout therefore
        // differs from the other leaderboard requests by an 8-byte long after the type.
        pk.WriteLong(bossDBID);
        pk.WriteInt(startRank);
        pk.WriteInt(endRank);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 전장리포트 상세 조회
    public static Packet RequestBattlefieldReplyInfo(long  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(62149831);
        // A single long ID, 18 bytes, the same shape as RevengePvPOpponent.
        pk.WriteLong(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 현재 진행중인 토너먼트 정보 조회    
    public static Packet GetCurrentTournament()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, like the event and boss event queries below.
        pk.WriteInt(1333897050);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 현재 진행중인 이벤트 정보 조회    
    public static Packet GetCurrentEvent()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length.
        pk.WriteInt(1757398605);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 현재 진행중인 보스이벤트 정보 조회    
    public static Packet GetCurrentBossEvent()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent, with a 4-byte length.
        pk.WriteInt(1683317288);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
        
    /// 클라이언트 튜토리얼 진행상태 갱신요청    
    public static Packet UpdateStatTutorial(int  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1443395169);
        // Takes a signed int ID, whereas SetPlayerTutorial writes a uint; both are 4 bytes.
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
     
    /// 접속시간 보상정보 조회     
    public static Packet RequestDayOnlineRewardInfo()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(1542097515);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 접속시간 보상수령     
    public static Packet GetDayOnlineReward(int  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(2022031246);
        // The reward ID is one int, giving a 14-byte packet.
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 미션 정보 요청
    public static Packet GetPlayerMissionMap()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(1816916893);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 미션 리스트 요청
    public static Packet GetMissionControlMap()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; it differs from GetPlayerMissionMap only in the constant.
        pk.WriteInt(2017026019);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 미션 수락
    public static Packet AcceptMissionRequest(long  missionDBID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(292113617);
        // The mission is addressed by its long DB ID. Accept, commit and cancel share this 18-byte
        // layout and differ only in the identifier.
        pk.WriteLong(missionDBID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 미션 완료요청
    public static Packet CommitMissionRequest(long  missionDBID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(342936108);
        // Same long-only layout as AcceptMissionRequest.
        pk.WriteLong(missionDBID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 미션 포기요청
    public static Packet CancelMissionRequest(long  missionDBID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(701413491);
        // Same long-only layout as AcceptMissionRequest.
        pk.WriteLong(missionDBID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 플레이노믹스 만료요청
    public static Packet ProcessBrabevik(int playernomicsID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(859433110);
        // One int ID, giving a 14-byte packet.
        pk.WriteInt(playernomicsID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 서버에서 알아서 플레이 노믹스가 필요한 상황 일때 true가 날아갑니다.
    public static Packet GetPlayerBrabevik()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; the caller passes no flag.
        pk.WriteInt(1938182306);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 리더보드에서 상세정보 보기를 누르면 해당 유저에 대한 정보를 얻어옵니다.
    public static Packet GetLeaderboardDetailInfo(string nickname)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(243492744);
        // One nickname string, the same layout as GetCharInfoByNickname with a different
        // identifier.
        pk.WriteString(nickname);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 가챠소모 테이블 변경 리퀘스트
    public static Packet changeGachaBoxReq()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(556284483);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 레벨업 (DstslotList정보는 삭제됨)
    public static Packet LevelupEquip(byte srcbagID,  uint srcslot,  vectorInt slotlist,  int equipslot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(2084339735);
        // Same bag, slot and vector prefix as LevelUpCard, followed by an int equipslot after the
        // vector. The position of equipslot therefore depends on how much the vector helper wrote.
        pk.WriteByte(srcbagID);
        pk.WriteUint(srcslot);
        vectorInt.Write(pk,  slotlist);
        pk.WriteInt(equipslot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 체인지 슬롯 분리
    public static Packet splitComposeReq(byte  bagID,  uint  slot)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1438734704);
        // A byte bag and a uint slot, 15 bytes in total.
        pk.WriteByte(bagID);
        pk.WriteUint(slot);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 7일 프로모션 진행 (어제 오늘 내일 맵리스트 및 도전 횟수 정보 요청)
    public static Packet GetPveMapCountInfo()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(1524340416);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 7일 프로모션 진행 (어제 오늘 내일 - 도전 횟수 리셋)
    public static Packet ResetPveMapCount(int  mapID,  EMissionMode  pveMode)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1517083685);
        // mapID int first, then the mode through EMissionMode.Write.
        pk.WriteInt(mapID);
        EMissionMode.Write(pk, pveMode);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// 유실 상자 구매하기
    public static Packet RequestLostShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent. The lost, VIP and Pvp shops use parallel sets of requests:
        // list, buy by int ID, refresh, and unlock by int Type.
        pk.WriteInt(359795555);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 매물 구매
    public static Packet BuyLostShopItem(int  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1693257213);
        // The item ID is one int. BuyVIPShopItem and BuyPvpShopItem have the same layout with
        // different identifiers.
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 유실 상자 새로고침
    public static Packet RefreshLostShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(1161272843);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 유실 상자 잠금해제
    public static Packet UnlockLostShop(int  Type)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1338211200);
        // Type is a plain int written as given.
        pk.WriteInt(Type);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// VIP상점 구매
    public static Packet RequestVIPShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; this is the VIP counterpart of RequestLostShop.
        pk.WriteInt(124148094);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 매물 구매
    public static Packet BuyVIPShopItem(int  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // One int ID, 14 bytes.
        pk.WriteInt(252623918);
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// VIP상점 새로고침
    public static Packet RefreshVIPShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(1736780726);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// VIP상점 잠금해제
    public static Packet UnlockVIPShop(int  Type)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Type is one int, the same layout as UnlockLostShop.
        pk.WriteInt(1885668445);
        pk.WriteInt(Type);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }


    /// Pvp상점 구매
    public static Packet RequestPvpShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent; this is the Pvp counterpart of the other shop list
        // requests.
        pk.WriteInt(858701759);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// 매물 구매
    public static Packet BuyPvpShopItem(int  ID)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // One int ID, 14 bytes.
        pk.WriteInt(83250367);
        pk.WriteInt(ID);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// Pvp상점 새로고침
    public static Packet RefreshPvpShop()
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Only the identifier is sent.
        pk.WriteInt(323850743);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    
    /// Pvp상점 잠금해제
    public static Packet UnlockPvpShop(int  Type)
    {
        Packet pk = new Packet();
        int pkSize = 0; 
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        // Type is one int, the same layout as the other shop unlock requests.
        pk.WriteInt(472738462);
        pk.WriteInt(Type);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Sends the guild refresh identifier with no payload, the same 10-byte frame as Ping.
    /// </summary>
    public static Packet GuildRefreshRequest()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1559678973);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Only the identifier is sent; no guild ID is passed.
    /// </summary>
    public static Packet GuildDataRequest()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(784021516);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
    /// <summary>
    /// Only the identifier is sent, with a 4-byte length.
    /// </summary>
    public static Packet GuildApplicantListRequest()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1008680404);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Only the identifier is sent; no guild or member is named.
    /// </summary>
    public static Packet GuildExit()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(706227879);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }


    /// <summary>
    /// One guild name string; its length comes from WriteString and is counted through used_size.
    /// </summary>
    public static Packet GuildSearchRequest(string GuildName)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(567684514);
        pk.WriteString(GuildName);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }



    /// <summary>
    /// The guild name string, then the badge as an int after it, so the badge's offset depends on
    /// the encoded length of the name.
    /// </summary>
    public static Packet GuildCreateRequest(string GuildName, int GuildBadge)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1975772274);
        pk.WriteString(GuildName);
        pk.WriteInt(GuildBadge);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// The guild is addressed by a long ID, 18 bytes in total.
    /// </summary>
    public static Packet GuildJoinRequest(long GuildId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(702566416);
        pk.WriteLong(GuildId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// The member is addressed by a long ID, the same layout as GuildLeaderTransfe.
    /// </summary>
    public static Packet GuildFireMemberRequest(long MemberId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1268975266);
        pk.WriteLong(MemberId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// The member ID long, then the job through EGuildJobType.Write, whose width is set by that
    /// helper.
    /// </summary>
    public static Packet GuildSetMemberJob(long MemberId, EGuildJobType JobId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(197187446);
        pk.WriteLong(MemberId);
        EGuildJobType.Write(pk, JobId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One long ObjectId. GuildJoinOfReject has the same layout and differs only in the identifier.
    /// </summary>
    public static Packet GuildJoinOfPass(long ObjectId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1532920999);
        pk.WriteLong(ObjectId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Same long-only layout as GuildJoinOfPass.
    /// </summary>
    public static Packet GuildJoinOfReject(long ObjectId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(789683509);
        pk.WriteLong(ObjectId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// MinLevel is written unsigned, giving a 14-byte packet.
    /// </summary>
    public static Packet GuildSetJoinMinLevel(uint MinLevel)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(781516573);
        pk.WriteUint(MinLevel);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One description string, written as passed.
    /// </summary>
    public static Packet GuildSetDescription(string Desc)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1134655879);
        pk.WriteString(Desc);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Time as a long and Control as a single byte: 6 + 4 + 8 + 1 = 19 bytes, and the patched
    /// length is 13.
    /// </summary>
    public static Packet GuildDynamicRequest(long Time, byte Control)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1083487357);
        pk.WriteLong(Time);
        pk.WriteByte(Control);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// The donated items are serialized entirely by vectorGuildDonationInfos.Write.
    /// </summary>
    public static Packet GuildDonationItemRequest(vectorGuildDonationInfos ItemData)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1834742089);
        vectorGuildDonationInfos.Write(pk, ItemData);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One int amount, written as given with no check in this method.
    /// </summary>
    public static Packet GuildDonationMoneyRequest(int Money)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1375657594);
        pk.WriteInt(Money);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Same single-int layout as GuildDonationMoneyRequest with its own identifier.
    /// </summary>
    public static Packet GuildDonationGoldRequest(int Gold)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(2036778508);
        pk.WriteInt(Gold);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Only the identifier is sent.
    /// </summary>
    public static Packet GuildTerminate()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(549052956);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// Only the identifier is sent.
    /// </summary>
    public static Packet GuildLeaveUp()
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(786213549);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One long member ID, 18 bytes.
    /// </summary>
    public static Packet GuildLeaderTransfe(long MemberId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(957030485);
        pk.WriteLong(MemberId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One int map ID, 14 bytes.
    /// </summary>
    public static Packet GuildGetPveProgress(int MapId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1075675155);
        pk.WriteInt(MapId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// The map ID int, then the friend account string, in the same order as CreateMissionGame's
    /// leading map ID and trailing friend account.
    /// </summary>
    public static Packet GuildStartPve(int MapId, string FriendAccount)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(284499878);
        pk.WriteInt(MapId);
        pk.WriteString(FriendAccount);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One int map ID, the same layout as GuildGetPveProgress.
    /// </summary>
    public static Packet GuildResetPve(int MapId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1311984093);
        pk.WriteInt(MapId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }


    /// <summary>
    /// The page number is one int and is sent as given.
    /// </summary>
    public static Packet GuildGetAuctionItemList(int Page)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1582791231);
        pk.WriteInt(Page);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// A long item ID, then an int price: 22 bytes, and the patched length is 16.
    /// </summary>
    public static Packet GuildAuctionPrice(long ItemId, int Price)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(803764199);
        pk.WriteLong(ItemId);
        pk.WriteInt(Price);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }

    /// <summary>
    /// One int map ID, 14 bytes, the same layout as GuildGetPveProgress and GuildResetPve.
    /// </summary>
    public static Packet GuildPveRankings_request(int GuildPveMapId)
    {
        Packet pk = new Packet();
        int pkSize = 0;
        pk.WriteInt(pkSize);
        short pkType = 0;
        pk.WriteShort(pkType);
        pk.WriteInt(1014335151);
        pk.WriteInt(GuildPveMapId);
        pkSize = pk.used_size - 6;
        pk.Patch(pkSize, 0);
        return pk;
    }
}
