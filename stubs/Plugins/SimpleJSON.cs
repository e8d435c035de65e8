// Stands in for the SimpleJSON plug-in: a small JSON parser with the node API the scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public class JSONNode
	{
		Dictionary<string, JSONNode> fields;
		List<JSONNode> items;
		string val = "";

		// A missing key gives an empty node, so Value reads "" and AsInt 0.
		public JSONNode this[string key] { get { JSONNode n; return fields != null && fields.TryGetValue(key, out n) ? n : new JSONNode(); } }
		public string Value { get { return val; } }
		public int AsInt { get { double d; return double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0; } }

		static char Peek(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
			if (i >= s.Length) throw new FormatException("unexpected end");
			return s[i];
		}

		internal static JSONNode Read(string s, ref int i)
		{
			JSONNode n = new JSONNode();
			char c = Peek(s, ref i);
			if (c == '{' || c == '[') {
				bool obj = c == '{';
				if (obj) n.fields = new Dictionary<string, JSONNode>(); else n.items = new List<JSONNode>();
				i++;
				if (Peek(s, ref i) == (obj ? '}' : ']')) { i++; return n; }
				while (true) {
					if (obj) {
						if (Peek(s, ref i) != '"') throw new FormatException("key expected at " + i);
						string key = ReadString(s, ref i);
						if (Peek(s, ref i) != ':') throw new FormatException("':' expected at " + i);
						i++;
						n.fields[key] = Read(s, ref i);
					} else n.items.Add(Read(s, ref i));
					c = Peek(s, ref i);
					i++;
					if (c == (obj ? '}' : ']')) return n;
					if (c != ',') throw new FormatException("',' expected at " + (i - 1));
				}
			}
			if (c == '"') { n.val = ReadString(s, ref i); return n; }
			int start = i;
			while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.')) i++;
			string t = s.Substring(start, i - start);
			double d;
			if (t == "null") t = "";
			else if (t != "true" && t != "false" && !double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				throw new FormatException("bad value at " + start);
			n.val = t;
			return n;
		}

		static string ReadString(string s, ref int i)
		{
			StringBuilder sb = new StringBuilder();
			for (i++; i < s.Length; i++) {
				char c = s[i];
				if (c == '"') { i++; return sb.ToString(); }
				if (c != '\\') { sb.Append(c); continue; }
				if (++i >= s.Length) break;
				switch (s[i]) {
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u': sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; break;
					default: sb.Append(s[i]); break;
				}
			}
			throw new FormatException("unterminated string");
		}
	}

	public static class JSON
	{
		// Gives null when the text is not one JSON value.
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON == null) return null;
			int i = 0;
			try {
				JSONNode n = JSONNode.Read(aJSON, ref i);
				return aJSON.Substring(i).Trim().Length == 0 ? n : null;
			} catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException) {
				return null;
			}
		}
	}
}
