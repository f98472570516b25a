/*
 * Records player inputs during a match into an in-memory binary log and replays them later, frame
 * by frame, against the same random seed and game setup. CreateNewReplay opens two memory streams:
 * a header filled by the Create*Game methods and a body of input records appended by the record
 * methods, each tagged with the current key frame. SaveFile writes header then body. ReadReplay
 * parses that layout, rebuilds the game through MainGame's create methods and groups the inputs by
 * frame in replayMap, which Apply and readFrame serve during playback. Writers and readers must
 * agree byte for byte, so changing one record layout needs the matching change on the other side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TheGate
{
    public class ReplayManager
    {
        /// <summary>
        /// 從 byte[] 解壓縮成 byte[]
        /// </summary>
        /// <param name="zippedData">要被解壓縮的 byte[]</param>
        /// <returns>解壓縮後的 byte[]</returns>
        public static byte[] Decompress(byte[] zippedData)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream(zippedData);
            System.IO.Compression.GZipStream compressedzipStream = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Decompress);
            System.IO.MemoryStream outBuffer = new System.IO.MemoryStream(); byte[] block = new byte[1024];
            // The decompressed size is not known in advance, so the data is pulled in 1024-byte
            // blocks until Read returns 0, with each block appended to outBuffer.
            while (true)
            {
                int bytesRead = compressedzipStream.Read(block, 0, block.Length);
                if (bytesRead <= 0)
                    break;
                else
                    outBuffer.Write(block, 0, bytesRead);
            }
            // Closing the gzip stream also closes ms; outBuffer.ToArray copies only the bytes
            // actually written.
            compressedzipStream.Close(); return outBuffer.ToArray();
        }

        public static byte[] Compress(byte[] rawData)
        {
            System.IO.MemoryStream compressedMs = new System.IO.MemoryStream();
            // leaveOpen is true so compressedMs stays open after the gzip stream is closed.
            System.IO.Compression.GZipStream zipCompressStream = new System.IO.Compression.GZipStream(compressedMs, System.IO.Compression.CompressionMode.Compress, true);
            zipCompressStream.Write(rawData, 0, rawData.Length);
            // Close flushes the last compressed block and the gzip trailer; reading compressedMs
            // before this would give incomplete data.
            zipCompressStream.Close();
            return compressedMs.ToArray();
        }

        /// <summary>
        /// True from CreateNewReplay until ReadReplay parses a header; it gates every record method
        /// and makes readFrame return null.
        /// </summary>
        private bool recording;
        /// <summary>
        /// Set by ReadReplay once frames are parsed; until then Apply returns false.
        /// </summary>
        private bool playing;
        private MainGame game;

        /// <summary>
        /// Body of input records written by the record methods; the writers exist only after
        /// CreateNewReplay.
        /// </summary>
        private Stream replayStream;
        private BinaryWriter replayWriter;

        /// <summary>
        /// Match-setup header written by InitReplayStream and the Create*Game methods and placed
        /// before the body by SaveFile.
        /// </summary>
        private Stream headerStream;
        private BinaryWriter headerWriter;

        /// <summary>
        /// Counts revive items in the loaded replay that Apply has not yet reissued: ReadReplay
        /// adds one per revive record, and Apply subtracts one per successful revive while the
        /// count is above zero. ReadReplay does not reset it.
        /// </summary>
        public int reviveTime;

        public ReplayManager(MainGame _game)
        {
            game = _game;
        }

        public string GetReplayServerBase64()
        {
            // Builds a payload of data hash, random seed and a version field of 0, followed by the
            // whole body stream, with no header block. ReadReplay parses a game-setup header only
            // when that field equals MainGame.ReplayVerFlag.HeaderVer and otherwise goes straight
            // to the input records.
            Stream _stream = new MemoryStream();
            BinaryWriter _writer = new BinaryWriter(_stream);
            _writer.Write(CRC32.mergeCRC32(MainGame.hashVersion, DataManager.Instance.GameDataHash));
            _writer.Write(game.rndSeed);
            _writer.Write(0);
            // The body must be rewound first because writing leaves the position at its end; after
            // the full read the position is at the end again, so later record calls keep
            // appending.
            replayStream.Seek(0, SeekOrigin.Begin);
            byte[] data = new byte[replayStream.Length];
            int count = replayStream.Read(data, 0, (int)replayStream.Length);
            _writer.Write(data);
            _stream.Seek(0, SeekOrigin.Begin);
            data = new byte[_stream.Length];
            count = _stream.Read(data, 0, (int)_stream.Length);
            return Convert.ToBase64String(data);
        }

        public bool LoadReplayByBase64(string _base64)
        {
            // Convert.FromBase64String throws on malformed text instead of returning false.
            return ReadReplay(Convert.FromBase64String(_base64));
        }


        public bool LoadFile(string path)
        {
            // FileMode.Open requires an existing file; the whole file is read into memory before
            // parsing.
            FileStream _file = new FileStream(path, FileMode.Open);
            if (_file != null)
            {
                byte[] bytes = new byte[_file.Length];
                _file.Read(bytes, 0, (int)_file.Length);
                _file.Close();

                return ReadReplay(bytes);
            }
            return false;
        }

        public bool SaveFile(string path)
        {
            // FileMode.Create replaces any existing file. Writing the header and then the body
            // gives the layout ReadReplay expects.
            FileStream _file = new FileStream(path, FileMode.Create);
            if (_file != null)
            {
                // Both streams are rewound before reading and end at their ends again, so
                // recording can continue after saving.
                headerStream.Seek(0, SeekOrigin.Begin);
                byte[] headerBytes = new byte[headerStream.Length];
                headerStream.Read(headerBytes, 0, (int)headerStream.Length);
                _file.Write(headerBytes, 0, headerBytes.Length);

                replayStream.Seek(0, SeekOrigin.Begin);
                byte[] replayBytes = new byte[replayStream.Length];
                replayStream.Read(replayBytes, 0, (int)replayStream.Length);
                _file.Write(replayBytes, 0, replayBytes.Length);

                _file.Close();
                return true;
            }

            return false;
        }

        public void CreateNewReplay()
        {
            // Starts a fresh recording and discards any previous header and body. It must precede
            // InitReplayStream, the Create*Game methods and every record call, because their
            // writers are created here.
            headerStream = new MemoryStream();
            headerWriter = new BinaryWriter(headerStream);

            replayStream = new MemoryStream();
            replayWriter = new BinaryWriter(replayStream);
            recording = true;
            playing = false;
        }

        public void InitReplayStream(System.Collections.ArrayList playerCards)
        {
            // Header layout: int data hash, int random seed, int version 1, byte game style, int
            // player-card count, each card, then one int per element power. The element-power
            // count is not stored, so writer and reader must use the same elementPower length.
            headerWriter.Write(CRC32.mergeCRC32(MainGame.hashVersion, DataManager.Instance.GameDataHash));
            headerWriter.Write(game.rndSeed);
            headerWriter.Write(1);
            headerWriter.Write((byte)game.GameStyle);
            headerWriter.Write(playerCards.Count);
            foreach (SAgentInfo sAgentInfo in playerCards)
            {
                SAgentInfoWriter.WriteStream(sAgentInfo, headerWriter);
            }
            for (int i = 0; i < game.elementPower.Length; i++)
            {
                headerWriter.Write(game.elementPower[i]);
            }
        }
        /// <summary>
        /// Boss header tail: a bool friend flag with the friend card when present, then int boss
        /// card ID, long boss health and int enhance level, in the order ReadReplay's boss branch
        /// reads them.
        /// </summary>
        public void CreateBossGame(System.Collections.ArrayList playerCards, SAgentInfo friendCard, int _BossCardID, long BossHealth, int BossEnhance)
        {
            // Nothing is written unless a recording is active.
            if (recording == false)
                return;
            InitReplayStream(playerCards);

            // A friend card with cardID 0 counts as absent and is stored as the false flag only.
            if (friendCard != null && friendCard.cardID != 0)
            {
                headerWriter.Write(true);
                SAgentInfoWriter.WriteStream(friendCard, headerWriter);
            }
            else
            {
                headerWriter.Write(false);
            }
            headerWriter.Write(_BossCardID);
            headerWriter.Write(BossHealth);
            headerWriter.Write(BossEnhance);
        }
        public void CreatePvEGame(System.Collections.ArrayList playerCards, SAgentInfo friendCard, int mapID, SAgentInfo specialMonster, int difficult)
        {
            if (recording == false)
                return;
            InitReplayStream(playerCards);

            if (friendCard != null && friendCard.cardID != 0)
            {
                headerWriter.Write(true);
                SAgentInfoWriter.WriteStream(friendCard, headerWriter);
            }
            else
            {
                headerWriter.Write(false);
            }
            // Map ID is written before difficulty to match ReadReplay, even though the parameters
            // arrive in the other order.
            headerWriter.Write(mapID);
            headerWriter.Write(difficult);

            // The special monster uses the same flag-then-card pattern as the friend card.
            if (specialMonster != null && specialMonster.cardID != 0)
            {
                headerWriter.Write(true);
                SAgentInfoWriter.WriteStream(specialMonster, headerWriter);
            }
            else
            {
                headerWriter.Write(false);
            }
        }

        public void CreatePvPGame(System.Collections.ArrayList playerCards, System.Collections.ArrayList OpponentItems)
        {
            if (recording == false)
                return;
            InitReplayStream(playerCards);

            // The PvP tail is the opponent count followed by each opponent card.
            headerWriter.Write(OpponentItems.Count);
            foreach (SAgentInfo sAgentInfo in OpponentItems)
            {
                SAgentInfoWriter.WriteStream(sAgentInfo, headerWriter);
            }

        }

        /// <summary>
        /// Read Replay
        /// </summary>
        public bool ReadReplay(byte[] _replay)
        {
            BinaryReader _reader = null;
            _reader = new BinaryReader(new MemoryStream(_replay));

            // The first int must equal the merged hash of the game version and the loaded game
            // data; otherwise the replay is refused before any game state changes.
            int clientHash = _reader.ReadInt32();
            Log.WriteLine("Client Hash: " + clientHash.ToString("X"), ConsoleColor.Yellow);
            if (clientHash != CRC32.mergeCRC32(MainGame.hashVersion, DataManager.Instance.GameDataHash))
            {
                Log.WriteLine("Hash Error! Server hash = " + CRC32.mergeCRC32(MainGame.hashVersion, DataManager.Instance.GameDataHash).ToString("X"), ConsoleColor.Red);
                return false;
            }
            // Reseeding before the game is built lets the replayed match draw the same random
            // numbers as the recorded one.
            game.ResetRandomSeed(_reader.ReadInt32());
            int replayVer = _reader.ReadInt32();
            // Only a header-version replay carries the game setup; any other version value skips
            // straight to the input records and leaves the current game as it is.
            if (replayVer == (int)MainGame.ReplayVerFlag.HeaderVer)
            {
                MainGame.EGameStyle _gamestyle = (MainGame.EGameStyle)_reader.ReadByte();

                int playerAgents = _reader.ReadInt32();
                vectorAgentInfos playerList = new vectorAgentInfos();
                // Cards are read back in the order InitReplayStream wrote them.
                for (int i = 0; i < playerAgents; ++i)
                {
                    SAgentInfo agentInfo = new SAgentInfo();
                    SAgentInfoWriter.ReadStream(agentInfo, _reader);

                    playerList.Add(agentInfo);
                }
                // Element powers overwrite game.elementPower before the game is created.
                for (int i = 0; i < game.elementPower.Length; i++)
                {
                    game.elementPower[i] = _reader.ReadInt32();
                }
                // A game style other than PvE, PvP or Boss builds no game but still stops
                // recording below.
                switch (_gamestyle)
                {
                    case MainGame.EGameStyle.eGameStyle_PvE:
                        {
                            SAgentInfo friendCard = null;
                            SAgentInfo srpcialMon = null;
                            bool haveFriend = _reader.ReadBoolean();
                            if (haveFriend)
                            {
                                friendCard = new SAgentInfo();
                                SAgentInfoWriter.ReadStream(friendCard, _reader);
                            }
                            int mapid = _reader.ReadInt32();
                            int difficult = _reader.ReadInt32();
                            bool haveSpmon = _reader.ReadBoolean();
                            if (haveSpmon)
                            {
                                srpcialMon = new SAgentInfo();
                                SAgentInfoWriter.ReadStream(srpcialMon, _reader);
                            }
                            game.CreatePvEGame(playerList, friendCard, mapid, srpcialMon, difficult);
                        }
                        break;
                    case MainGame.EGameStyle.eGameStyle_PvP:
                        {
                            // playerAgents is reused here for the opponent count.
                            playerAgents = _reader.ReadInt32();
                            vectorAgentInfos rivalList = new vectorAgentInfos();
                            for (int i = 0; i < playerAgents; ++i)
                            {
                                SAgentInfo agentInfo = new SAgentInfo();
                                SAgentInfoWriter.ReadStream(agentInfo, _reader);

                                rivalList.Add(agentInfo);
                            }

                            game.CreatePvPGame(playerList, rivalList);
                        }
                        break;
                    case MainGame.EGameStyle.eGameStyle_Boss:
                        {
                            SAgentInfo friendCard = null;
                            bool haveFriend = _reader.ReadBoolean();
                            if (haveFriend)
                            {
                                friendCard = new SAgentInfo();
                                SAgentInfoWriter.ReadStream(friendCard, _reader);
                            }
                            int _BossCardID = _reader.ReadInt32();
                            // Boss health is read as a 64-bit value to match the long written by
                            // CreateBossGame.
                            long BossHealth = _reader.ReadInt64();
                            int BossEnhance = _reader.ReadInt32();
                            game.CreateBossGame(playerList, friendCard, _BossCardID, BossHealth, BossEnhance);
                        }
                        break;
                }
                // Loading a full replay ends recording, so the record methods stop writing and
                // readFrame starts returning frames.
                recording = false;
            }

            // Any earlier frame map is discarded; frames accumulate only from this load.
            replayMap = new Dictionary<uint, List<Frame>>();
            // When still recording because no header was parsed, the remaining input bytes are
            // copied into the current body so the loaded inputs become part of this recording; the
            // reader is then rewound to parse them.
            if (recording)
            {
                long startPos = _reader.BaseStream.Position;
                while (_reader.BaseStream.Position < _reader.BaseStream.Length)
                    replayWriter.Write(_reader.ReadByte());
                _reader.BaseStream.Seek(startPos, SeekOrigin.Begin);
            }
            // Each record is a UInt32 frame key, a type byte and a payload matching the record
            // method for that type; parsing runs until the buffer ends, so the data must end
            // exactly on a record boundary.
            while (_reader.BaseStream.Position < _reader.BaseStream.Length)
            {
                Frame frame = new Frame();
                frame.id = _reader.ReadUInt32();
                frame.cType = (eContrlType)_reader.ReadByte();
                switch (frame.cType)
                {
                    case eContrlType.TurnAI:
                        // Agent IDs are written as single bytes, so an ID of 300 reads back as 44;
                        // IDs come back unchanged only within 0 to 255.
                        frame.AgentID = _reader.ReadByte();
                        // The stored bool becomes 1 or 0 in intValue1.
                        frame.intValue1 = _reader.ReadBoolean() ? 1 : 0;
                        break;
                    case eContrlType.ActionTarget:
                        frame.AgentID = _reader.ReadByte();
                        frame.intValue1 = _reader.ReadByte();
                        break;
                    case eContrlType.WalkPosition:
                        frame.AgentID = _reader.ReadByte();
                        frame.positionValue = new b2Vec2(_reader.ReadSingle(), _reader.ReadSingle());
                        break;
                    case eContrlType.UseSkill:
                        frame.AgentID = _reader.ReadByte();
                        frame.intValue1 = _reader.ReadInt32();
                        break;
                    case eContrlType.UseSkillTarget:
                        frame.AgentID = _reader.ReadByte();
                        frame.intValue1 = _reader.ReadInt32();
                        // The target ID goes to intValue2 here because intValue1 holds the skill
                        // ID.
                        frame.intValue2 = _reader.ReadByte();
                        break;
                    case eContrlType.UseSkillPosition:
                        frame.AgentID = _reader.ReadByte();
                        frame.intValue1 = _reader.ReadInt32();
                        frame.positionValue = new b2Vec2(_reader.ReadSingle(), _reader.ReadSingle());
                        break;
                    case eContrlType.UseItem:
                        // Item records carry no agent ID, so AgentID keeps its default.
                        frame.intValue1 = _reader.ReadInt32();
                        if (frame.intValue1 == (int)GameItem.GI_TYPE.GI_TYPE_REVIVE)
                        {
                            // Revives are counted at load time, so the number still to be replayed
                            // is known before playback starts.
                            reviveTime++;
                        }

                        break;
                    case eContrlType.AutoFinish:
                        break;
                }

                // Several inputs can share one frame key; they are kept in recorded order.
                if (!replayMap.ContainsKey(frame.id))
                    replayMap[frame.id] = new List<Frame>();
                replayMap[frame.id].Add(frame);
            }
            // Playback is enabled even when the data holds no input records.
            playing = true;

            // Closing the reader also closes its MemoryStream; the parsed frames stay in
            // replayMap.
            _reader.Close();
            return true;
        }

        /// <summary>
        /// 記錄是否為 Auto 模式
        /// </summary>
        /// <param name="agentID">Id</param>
        /// <param name="_is">是否開啟 Auto</param>
        public void recordTurnAI(int agentID, bool _is)
        {
            // Inputs are dropped while not recording and after the game has ended.
            if (!recording || game.GameEnd) return;
            // Every record starts with the current key frame, which ReadReplay reads back as a
            // UInt32 and uses as the replayMap key.
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.TurnAI);
            replayWriter.Write((byte)agentID);
            // Written as one byte, read back as 1 or 0.
            replayWriter.Write(_is);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " TurnAI", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家觸發 Targeting 的資訊
        /// </summary>
        /// <param name="agentID">發送者</param>
        /// <param name="targetID">目標 id</param>
        public void recordActionTarget(int agentID, int targetID)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.ActionTarget);
            replayWriter.Write((byte)agentID);
            // The target ID is cut to one byte, like the agent ID.
            replayWriter.Write((byte)targetID);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " ActionTarget", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家觸發 Position 的資訊
        /// </summary>
        /// <param name="agentID">發送者</param>
        /// <param name="position">目標Position</param>
        public void recordWalkPosition(int agentID, b2Vec2 position)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.WalkPosition);
            replayWriter.Write((byte)agentID);
            // Coordinates are two 4-byte floats, x then y.
            replayWriter.Write(position.x);
            replayWriter.Write(position.y);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " WalkPosition", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家使用 Skill 的資訊
        /// </summary>
        /// <param name="agentID">發送者</param>
        /// <param name="skillID">Skill id</param>
        public void recordUseSkill(int agentID, int skillID)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.UseSkill);
            replayWriter.Write((byte)agentID);
            // The skill ID keeps its full four bytes, unlike agent IDs.
            replayWriter.Write(skillID);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " UseSkill", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家使用 Skill Target 的資訊
        /// </summary>
        /// <param name="agentID">發送者</param>
        /// <param name="skillID">Skill id</param>
        /// <param name="targetID">目標id</param>
        public void recordUseSkill(int agentID, int skillID, int targetID)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.UseSkillTarget);
            replayWriter.Write((byte)agentID);
            replayWriter.Write(skillID);
            replayWriter.Write((byte)targetID);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " UseSkillTarget", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家使用 Skill Position 的資訊
        /// </summary>
        /// <param name="agentID">發送者</param>
        /// <param name="skillID">Skill id</param>
        /// <param name="position">目標Position</param>
        public void recordUseSkill(int agentID, int skillID, b2Vec2 position)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.UseSkillPosition);
            replayWriter.Write((byte)agentID);
            replayWriter.Write(skillID);
            replayWriter.Write(position.x);
            replayWriter.Write(position.y);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User agent: " + agentID + " UseSkillPosition", ConsoleColor.Yellow);
        }

        /// <summary>
        /// 記錄玩家使用 Item 的資訊
        /// </summary>
        public void recordUseItem(GameItem.GI_TYPE itemType)
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            replayWriter.Write((byte)eContrlType.UseItem);
            // No agent ID is written for items; the item type is stored as a full int.
            replayWriter.Write((int)itemType);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User UseItem " + itemType.ToString(), ConsoleColor.Yellow);
        }

        public void recordAutoFinish()
        {
            if (!recording || game.GameEnd) return;
            replayWriter.Write(game.curkeyframe);
            // AutoFinish has no payload beyond the frame key and the type byte.
            replayWriter.Write((byte)eContrlType.AutoFinish);
            Log.WriteLine(" frameID: " + game.curkeyframe + " User Auto Finish ", ConsoleColor.Yellow);
        }

        public class Frame
        {
            /// <summary>
            /// Key frame at which the input was recorded.
            /// </summary>
            public UInt32 id;
            public int AgentID; // User agent id
            public eContrlType cType;

            /// <summary>
            /// -1 marks a value the record type does not use.
            /// </summary>
            public int intValue1 = -1;
            public int intValue2 = -1;
            public b2Vec2 positionValue;
        }

        private Dictionary<uint, List<Frame>> replayMap;

        public List<Frame> readFrame(uint frameID)
        {
            // Returns null while recording and for frames with no recorded input; otherwise it
            // returns the list held in replayMap itself, so callers share it.
            if (recording) return null;
            if (replayMap.ContainsKey(frameID))
                return replayMap[frameID];
            return null;
        }

        /// <summary>
        /// 根據frameID從 Replay 中套用該 frame 的玩家操作
        /// </summary>
        /// <param name="frameID">目前所執行的 FrameID</param>
        public bool Apply(UInt32 frameID)
        {
            // Returns false before a replay is loaded; returns true when the frame has no inputs
            // or all of them were applied.
            if (!playing)
                return false;
            if (replayMap.ContainsKey(frameID))
            {
                List<Frame> frames = replayMap[frameID];
                foreach (Frame frame in frames)
                {
                    Agent agent = null;
                    // Every type except UseItem must name an existing player-controlled agent; an
                    // invalid one aborts the rest of the frame with false.
                    if (frame.cType != eContrlType.UseItem)
                    {
                        agent = game.GetAgentFromID(frame.AgentID);
                        if (agent == null)
                        {
                            Log.WriteLine("ReplayError frameID: " + frameID + " control agent is null!", ConsoleColor.Red);
                            return false;
                        }
                        if (agent.isPlayerAgent == false)
                        {
                            Log.WriteLine("ReplayError frameID: " + frameID + " control agent is not player agent!", ConsoleColor.Red);
                            return false;
                        }
                    }
                    switch (frame.cType)
                    {
                        case eContrlType.TurnAI:
                            // intValue1 is 1 or 0 from the recorded bool.
                            agent.SetAI(frame.intValue1 == 0 ? false : true);
                            break;
                        case eContrlType.ActionTarget:
                            {
                                Agent target = game.GetAgentFromID(frame.intValue1);
                                if (target == null)
                                {
                                    Log.WriteLine("ReplayError frameID: " + frameID + " ActionTarget agent is null!", ConsoleColor.Red);
                                    return false;
                                }
                                if (agent.isAI)
                                {
                                    agent.aiModule.SetNextOrderForce();
                                }
                                agent.ActionToTarget(target);
                            }
                            break;
                        case eContrlType.WalkPosition:
                            if (agent.isAI)
                            {
                                agent.aiModule.SetNextOrderForce();
                            }
                            agent.WalkToTarget(frame.positionValue);
                            break;
                        case eContrlType.UseSkill:
                            // The first skill with the recorded ID is used; if the agent has no
                            // skill with that ID the input is skipped and Apply still returns
                            // true.
                            for (int i = 0; i < agent.skills.Count; ++i)
                            {
                                if (agent.skills[i].id == frame.intValue1)
                                {
                                    agent.skills[i].UseSkill();
                                    break;
                                }
                            }
                            break;
                        case eContrlType.UseSkillTarget:
                            {
                                Agent target = game.GetAgentFromID(frame.intValue2);
                                if (target == null)
                                {
                                    Log.WriteLine("ReplayError frameID: " + frameID + " UseSkillTarget agent is null!", ConsoleColor.Red);
                                    return false;
                                }
                                for (int i = 0; i < agent.skills.Count; ++i)
                                {
                                    if (agent.skills[i].id == frame.intValue1)
                                    {
                                        agent.skills[i].UseSkill(target);
                                        break;
                                    }
                                }
                            }
                            break;
                        case eContrlType.UseSkillPosition:
                            for (int i = 0; i < agent.skills.Count; ++i)
                            {
                                if (agent.skills[i].id == frame.intValue1)
                                {
                                    agent.skills[i].UseSkill(frame.positionValue);
                                    break;
                                }
                            }
                            break;
                        case eContrlType.UseItem:
                            {
                                // A failed item use aborts the rest of this frame.
                                if (!game.UseItem((GameItem.GI_TYPE)frame.intValue1))
                                {
                                    Log.WriteLine("ReplayError frameID: " + frameID + " UseItem " + ((GameItem.GI_TYPE)frame.intValue1).ToString() + " failed!", ConsoleColor.Red);
                                    return false;
                                }
                                // A successful revive consumes one of the revives counted at load.
                                if (frame.intValue1 == (int)GameItem.GI_TYPE.GI_TYPE_REVIVE && reviveTime > 0)
                                    reviveTime--;
                            }
                            break;
                        case eContrlType.AutoFinish:
                            // AutoFinish only sets the game's flag.
                            game.IsAutoFinish = true;
                            break;
                    }
                    Log.WriteLine(" frameID: " + frameID + " User " + frame.cType.ToString(), ConsoleColor.Yellow);
                }
            }
            return true;
        }

        /// <summary>
        /// Each value is written as one byte in every record, so the member order is part of the
        /// replay format: inserting or reordering members changes the meaning of saved replays.
        /// </summary>
        public enum eContrlType
        {
            TurnAI = 0,
            ActionTarget,
            WalkPosition,
            UseSkill,
            UseSkillTarget,
            UseSkillPosition,
            UseItem,
            AutoFinish
        }
    }
}
