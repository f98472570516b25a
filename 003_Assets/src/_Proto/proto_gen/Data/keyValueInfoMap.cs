/*
 * Serializes an int-keyed map of keyValueInfo as a count, then key and record pairs in the
 * dictionary's enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class keyValueInfoMap : Dictionary<Int32,keyValueInfo> {
	public keyValueInfoMap() {
	}

	public static void Write(Packet os, keyValueInfoMap v){
		os.WriteInt(v.Count);
		foreach(KeyValuePair<Int32, keyValueInfo> pair in v){
			os.WriteInt(pair.Key);
			keyValueInfo.Write(os, pair.Value);
		}
	}

	public static void Read(Packet ins, out keyValueInfoMap v){
		v = new keyValueInfoMap();
		int c = ins.ReadInt();
		for(int i = 0; i < c; ++i){
		    int key;
		    key = ins.ReadInt();
		    keyValueInfo val;
		    keyValueInfo.Read(ins, out val);
		    // Add throws on a repeated key, so a stream carrying the same key twice fails partway
		    // through the read. A zero or negative count yields an empty map.
		    v.Add(key, val);
		}
	}
}
/* eof */
