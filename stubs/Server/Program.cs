// Stands in for the game's servers on 127.0.0.1: the HTTP login gateway (port 8080) and the TCP game and battle protocol (port 7001).
// It prints every request, decoded through the game's own Packet, method tables and S*.Read, and answers from a reply file; no game logic.
// Usage: Server [REPLYFILE (default login.json beside it)] [HTTPPORT] [TCPPORT]
// The reply file is one JSON object:
//   "/path.php": BODY               an HTTP path (query left out) -> the body sent back (a string as is, other JSON as its text); else 404
//                                   e.g. the data patch PatchManager asks for, "/patch.php": "CODE\nFILE\n..." (the new patch code, then
//                                   a data file a line, each fetched as "/patch/FILE"; "" when there is none)
//   "RequestName": [CALLBACK, ...]  a game/battle request -> the callbacks sent back in order, each ["On_X", arg1, arg2, ...]
// Arguments: numbers, bools and strings for primitives; E* values as an int or the constant's name; classes as an object of their
// public fields (missing ones keep the class's defaults, null ones become blank) or an array of the field values in order;
// vectors as arrays, maps as objects.
// A line "On_X [arg1, arg2, ...]" on stdin pushes that callback to every connected client (a one-argument callback also takes
// the bare array of that argument's fields, e.g. On_UpdateMoneyInfo [1000, 50]).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Server
{
	static JObject s_Replies;
	static readonly Dictionary<int, MethodInfo> s_Requests = new Dictionary<int, MethodInfo>();
	static readonly Dictionary<string, KeyValuePair<int, MethodInfo>> s_Callbacks = new Dictionary<string, KeyValuePair<int, MethodInfo>>();
	static readonly List<NetworkStream> s_Clients = new List<NetworkStream>();
	static readonly JsonSerializer s_Json = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new ValueConverter(), new VectorConverter(), new ClassConverter() } });

	public static void Main(string[] args)
	{
		string file = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "login.json");
		s_Replies = JObject.Parse(File.ReadAllText(file));
		Table(typeof(ProtocolGame_METHOD), typeof(ProtocolGame_SendRequest), typeof(ProtocolGame_ICallbackReceiver));
		Table(typeof(ProtocolBattle_METHOD), typeof(ProtocolBattle_SendRequest), typeof(ProtocolBattle_ICallbackReceiver));

		HttpListener http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + (args.Length > 1 ? args[1] : "8080") + "/");
		http.Start();
		new Thread(() => { while (true) Answer(http.GetContext()); }) { IsBackground = true }.Start();
		TcpListener tcp = new TcpListener(IPAddress.Loopback, args.Length > 2 ? int.Parse(args[2]) : 7001);
		tcp.Start();
		new Thread(() => { while (true) { TcpClient c = tcp.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
		Console.WriteLine("reply file " + file + ", HTTP " + http.Prefixes.First() + ", TCP " + tcp.LocalEndpoint);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			if (words[0].Length == 0) continue;
			JArray a;
			try { a = words.Length > 1 ? JArray.Parse(words[1]) : new JArray(); }
			catch (JsonException e) { Console.WriteLine(e.Message); continue; }
			a.AddFirst(words[0]);
			lock (s_Clients)
				foreach (NetworkStream client in s_Clients) Send(client, a);
		}
		Thread.Sleep(Timeout.Infinite); // stdin closed: serve on until killed
	}

	// the method tables: request id -> its sender method (argument types), callback name -> id and receiver method
	static void Table(Type methods, Type senders, Type receiver)
	{
		foreach (FieldInfo f in methods.GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			string name = f.Name.Substring("uMethodID_".Length);
			int id = (int)f.GetValue(null);
			MethodInfo m = senders.GetMethod(name);
			if (m != null) s_Requests[id] = m;
			m = receiver.GetMethod("On_" + name);
			if (m != null) s_Callbacks[m.Name] = new KeyValuePair<int, MethodInfo>(id, m);
		}
	}

	static void Answer(HttpListenerContext c)
	{
		string body = new StreamReader(c.Request.InputStream).ReadToEnd();
		string fields = c.Request.ContentType != null && c.Request.ContentType.StartsWith("application/x-www-form-urlencoded")
			? string.Join(" ", body.Split('&').Select(WebUtility.UrlDecode)) : body.Length > 0 ? "(" + body.Length + " bytes)" : "";
		Console.WriteLine(c.Request.HttpMethod + " " + c.Request.RawUrl + " " + fields);
		JToken reply = s_Replies[c.Request.Url.AbsolutePath];
		if (reply == null) c.Response.StatusCode = 404;
		else
		{
			byte[] b = Encoding.UTF8.GetBytes(reply.Type == JTokenType.String ? (string)reply : reply.ToString(Formatting.None));
			c.Response.OutputStream.Write(b, 0, b.Length);
		}
		c.Response.Close();
	}

	static void Serve(TcpClient c)
	{
		NetworkStream s = c.GetStream();
		lock (s_Clients) s_Clients.Add(s);
		Console.WriteLine("connected " + c.Client.RemoteEndPoint);
		try
		{
			byte[] header = new byte[6];
			while (true)
			{
				s.ReadExactly(header);
				byte[] body = new byte[BitConverter.ToInt32(header, 0)];
				s.ReadExactly(body);
				Packet pk = new Packet(body);
				int id = pk.ReadInt();
				MethodInfo m;
				if (!s_Requests.TryGetValue(id, out m)) { Console.WriteLine("unknown method id " + id); continue; }
				Console.WriteLine(m.Name + string.Concat(m.GetParameters().Select(p => " " + JsonConvert.SerializeObject(Read(pk, p.ParameterType), Formatting.None, new ValueConverter()))));
				JToken replies = s_Replies[m.Name];
				if (replies != null)
					lock (s_Clients)
						foreach (JArray cb in replies) Send(s, cb);
			}
		}
		catch (IOException) { }
		lock (s_Clients) s_Clients.Remove(s);
		Console.WriteLine("closed " + c.Client.RemoteEndPoint);
	}

	// a callback ["On_X", args...]: the header, the method id, then each argument written as the receiver's parameter type
	static void Send(NetworkStream s, JArray cb)
	{
		KeyValuePair<int, MethodInfo> m;
		Packet pk = new Packet();
		try
		{
			if (!s_Callbacks.TryGetValue((string)cb[0], out m)) throw new ArgumentException("no callback " + cb[0]);
			ParameterInfo[] ps = m.Value.GetParameters();
			List<JToken> args = cb.Skip(1).ToList();
			if (ps.Length == 1 && args.Count != 1) args = new List<JToken> { new JArray(args) };
			if (args.Count != ps.Length) throw new ArgumentException(cb[0] + " takes " + ps.Length + " arguments");
			pk.WriteInt(0);
			pk.WriteShort(0);
			pk.WriteInt(m.Key);
			for (int i = 0; i < ps.Length; i++)
				Write(pk, ps[i].ParameterType, args[i].ToObject(ps[i].ParameterType, s_Json));
			pk.Patch(pk.used_size - 6, 0);
		}
		catch (Exception e) { Console.WriteLine(e.GetBaseException().Message); return; }
		byte[] b = pk.ToArray();
		s.Write(b, 0, b.Length);
		Console.WriteLine("  -> " + cb.ToString(Formatting.None));
	}

	static object Read(Packet pk, Type t)
	{
		switch (Type.GetTypeCode(t))
		{
			case TypeCode.Boolean: return pk.ReadBool();
			case TypeCode.Byte: return pk.ReadByte();
			case TypeCode.SByte: return pk.ReadInt8();
			case TypeCode.Int16: return (short)pk.ReadUshort();
			case TypeCode.UInt16: return pk.ReadUshort();
			case TypeCode.Int32: return pk.ReadInt();
			case TypeCode.UInt32: return pk.ReadUint();
			case TypeCode.Int64: return pk.ReadLong();
			case TypeCode.UInt64: return pk.ReadUint64();
			case TypeCode.Single: return pk.ReadFloat();
			case TypeCode.String: return pk.ReadString();
		}
		object[] a = { pk, null };
		t.GetMethod("Read", new[] { typeof(Packet), t.MakeByRefType() }).Invoke(null, a);
		return a[1];
	}

	static void Write(Packet pk, Type t, object v)
	{
		switch (Type.GetTypeCode(t))
		{
			case TypeCode.Boolean: pk.WriteBool((bool)v); return;
			case TypeCode.Byte: pk.WriteByte((byte)v); return;
			case TypeCode.SByte: pk.WriteInt8((sbyte)v); return;
			case TypeCode.Int16: pk.WriteShort((short)v); return;
			case TypeCode.UInt16: pk.WriteUshort((ushort)v); return;
			case TypeCode.Int32: pk.WriteInt((int)v); return;
			case TypeCode.UInt32: pk.WriteUint((uint)v); return;
			case TypeCode.Int64: pk.WriteLong((long)v); return;
			case TypeCode.UInt64: pk.WriteUint64((ulong)v); return;
			case TypeCode.Single: pk.WriteFloat((float)v); return;
			case TypeCode.String: pk.WriteString((string)v); return;
		}
		t.GetMethod("Write", new[] { typeof(Packet), t }).Invoke(null, new[] { pk, v });
	}

	// E* value classes (Get/Set of an int): an int, or the name of one of their constants
	class ValueConverter : JsonConverter
	{
		public override bool CanConvert(Type t) { return t.GetMethod("Set", new[] { typeof(int) }) != null && t.GetMethod("Get", Type.EmptyTypes)?.ReturnType == typeof(int); }
		public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
		{
			object v = Activator.CreateInstance(t);
			t.GetMethod("Set", new[] { typeof(int) }).Invoke(v, new object[] { r.TokenType == JsonToken.String ? t.GetField((string)r.Value).GetValue(null) : Convert.ToInt32(r.Value) });
			return v;
		}
		public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { w.WriteValue(v.GetType().GetMethod("Get").Invoke(v, null)); }
	}

	// vectors on ArrayList: the element type is the one their own Read reads (the last Packet.ReadX or X.Read it calls),
	// found once per vector type
	class VectorConverter : JsonConverter
	{
		static readonly ConcurrentDictionary<Type, Type> s_Elements = new ConcurrentDictionary<Type, Type>();

		public override bool CanWrite { get { return false; } }
		public override bool CanConvert(Type t) { return t.IsSubclassOf(typeof(ArrayList)); }
		public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
		{
			Type element = s_Elements.GetOrAdd(t, Element);
			IList v = (IList)Activator.CreateInstance(t);
			foreach (JToken e in JArray.Load(r)) v.Add(e.ToObject(element, s));
			return v;
		}

		static Type Element(Type t)
		{
			Type element = null;
			byte[] il = t.GetMethod("Read").GetMethodBody().GetILAsByteArray();
			for (int i = 0; i + 4 < il.Length; i++)
			{
				if (il[i] != 0x28 && il[i] != 0x6F) continue; // call, callvirt
				MethodBase m;
				try { m = t.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1)); } catch (Exception) { continue; }
				if (m.DeclaringType == typeof(Packet) && m.Name.StartsWith("Read")) element = ((MethodInfo)m).ReturnType;
				else if (m.Name == "Read" && m.DeclaringType != t && m.GetParameters().Length == 2) element = m.GetParameters()[1].ParameterType.GetElementType();
			}
			return element;
		}
		public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { }
	}

	// protocol classes (a static Write, not a collection): their fields from an object or an array in field order; null fields made blank
	class ClassConverter : JsonConverter
	{
		public override bool CanWrite { get { return false; } }
		public override bool CanConvert(Type t)
		{
			return !typeof(IEnumerable).IsAssignableFrom(t) && t.GetMethod("Write", new[] { typeof(Packet), t }) != null;
		}
		public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
		{
			FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance);
			JToken j = r.TokenType == JsonToken.Null ? new JObject() : JToken.Load(r);
			JObject o = j as JObject ?? new JObject(j.Zip(fields, (e, f) => new JProperty(f.Name, e)));
			object v = Activator.CreateInstance(t);
			using (JsonReader jr = o.CreateReader()) s.Populate(jr, v);
			Blank(v);
			return v;
		}

		static void Blank(object v)
		{
			foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(v) == null && (f.FieldType == typeof(string) || f.FieldType.GetConstructor(Type.EmptyTypes) != null))
				{
					object b = f.FieldType == typeof(string) ? "" : Activator.CreateInstance(f.FieldType);
					f.SetValue(v, b);
					if (!(b is string)) Blank(b);
				}
		}
		public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { }
	}
}
