// Stand-in for SimpleJSON: a small JSON reader and writer.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => JSONNode.Parse(aJSON);
	}

	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] => new JSONNode();
		public virtual JSONNode this[string aKey] => new JSONNode();
		public virtual string Value => "";
		public virtual int Count => 0;
		public JSONArray AsArray => this as JSONArray;
		public override string ToString() => "null";

		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			return Read(aJSON, ref i);
		}

		static void Skip(string s, ref int i)
		{
			while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
		}

		static JSONNode Read(string s, ref int i)
		{
			Skip(s, ref i);
			if (i >= s.Length) return null;
			char c = s[i];
			if (c == '"') return new JSONValue(Text(s, ref i), true);
			if (c != '{' && c != '[')
			{
				int start = i;
				while (i < s.Length && ",]} \t\r\n".IndexOf(s[i]) < 0) i++;
				string word = s.Substring(start, i - start);
				return word == "null" ? new JSONNode() : new JSONValue(word, false);
			}
			var o = new JSONObject();
			var a = new JSONArray();
			for (i++, Skip(s, ref i); s[i] != '}' && s[i] != ']'; Skip(s, ref i))
			{
				if (c == '[') a.items.Add(Read(s, ref i));
				else
				{
					Skip(s, ref i);
					string key = Text(s, ref i);
					Skip(s, ref i);
					i++;
					o.items[key] = Read(s, ref i);
				}
				Skip(s, ref i);
				if (s[i] == ',') i++;
			}
			i++;
			return c == '[' ? a : o;
		}

		static string Text(string s, ref int i)
		{
			var b = new StringBuilder();
			for (i++; s[i] != '"'; i++)
			{
				if (s[i] != '\\') b.Append(s[i]);
				else if (s[++i] == 'u')
				{
					b.Append((char)System.Convert.ToInt32(s.Substring(i + 1, 4), 16));
					i += 4;
				}
				else b.Append(s[i] switch { 'n' => '\n', 't' => '\t', 'r' => '\r', 'b' => '\b', 'f' => '\f', var e => e });
			}
			i++;
			return b.ToString();
		}

		internal static string Quote(string v)
		{
			var b = new StringBuilder("\"");
			foreach (char c in v) b.Append(c switch { '"' => "\\\"", '\\' => "\\\\", '\n' => "\\n", '\r' => "\\r", '\t' => "\\t", < ' ' => "\\u" + ((int)c).ToString("x4"), _ => c.ToString() });
			return b.Append('"').ToString();
		}
	}

	class JSONValue : JSONNode
	{
		string value;
		bool quoted;

		internal JSONValue(string value, bool quoted)
		{
			this.value = value;
			this.quoted = quoted;
		}

		public override string Value => value;
		public override string ToString() => quoted ? Quote(value) : value;
	}

	public class JSONArray : JSONNode
	{
		internal List<JSONNode> items = new();
		public override JSONNode this[int aIndex] => aIndex >= 0 && aIndex < items.Count ? items[aIndex] : new JSONNode();
		public override int Count => items.Count;
		public override string ToString() => "[" + string.Join(",", items) + "]";
	}

	class JSONObject : JSONNode
	{
		internal Dictionary<string, JSONNode> items = new();
		public override JSONNode this[string aKey] => items.TryGetValue(aKey, out var n) ? n : new JSONNode();
		public override int Count => items.Count;
		public override string ToString() => "{" + string.Join(",", items.Select(p => Quote(p.Key) + ":" + p.Value)) + "}";
	}
}
