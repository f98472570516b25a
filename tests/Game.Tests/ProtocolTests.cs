/*
 * Checks that a guild data packet, written field by field with the protocol's own Write methods,
 * parses back into the same values and reaches the matching callback. A DispatchProxy stands in
 * for the callback receiver and records whichever method the parser calls.
 */
using System.Reflection;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// Keeps only the last call, storing the method name and its arguments and returning null for
    /// every call.
    /// </summary>
    public class Receiver : DispatchProxy
    {
        public string Method;
        public object[] Args;
        protected override object Invoke(MethodInfo method, object[] args) { Method = method.Name; Args = args; return null; }
    }

    [Fact]
    public void GuildDataResultsParsesTheGuildAndItsMembersAsWritten()
    {
        // The accented character in the name checks that non-ASCII text survives the write and
        // parse.
        var guild = new GuildProperty { GuildId = 42, GuildName = "Chevaliers é", GuildBadge = 3, GuildLevel = 5, GuildLiveness = 900, GuildDescription = "hi", GuildLastPveMapId = 651 };
        var members = new vectorGuildMemberInfos();
        members.Add(new GuildMemberInfo { MemberId = 7, MemberName = "Ann", MemberLevel = 30, MemberJob = new EGuildJobType(EGuildJobType.Leader), MemberDedicate = 120 });
        var pk = new Packet();
        // The method id goes first, followed by the guild and then the member list, in the order
        // the parser reads them.
        pk.WriteInt(ProtocolGame_METHOD.uMethodID_GuildDataResults);
        GuildProperty.Write(pk, guild);
        vectorGuildMemberInfos.Write(pk, members);

        var receiver = DispatchProxy.Create<ProtocolGame_ICallbackReceiver, Receiver>();
        Assert.True(ProtocolGame_ReceiveCallback.Parse(receiver, new Packet(pk.ToArray())));

        // The cast goes through object because the proxy's interface type does not convert
        // directly to Receiver.
        var r = (Receiver)(object)receiver;
        Assert.Equal("On_GuildDataResults", r.Method);
        var g = (GuildProperty)r.Args[0];
        Assert.Equal(42, g.GuildId);
        Assert.Equal("Chevaliers é", g.GuildName);
        // The u suffix is needed because this field compares as an unsigned value.
        Assert.Equal(900u, g.GuildLiveness);
        Assert.Equal(651, g.GuildLastPveMapId);
        var m = Assert.Single((vectorGuildMemberInfos)r.Args[1]);
        Assert.Equal("Ann", m.MemberName);
        Assert.Equal(EGuildJobType.Leader, m.MemberJob.Get());
        Assert.Equal(120u, m.MemberDedicate);
    }
}
