// Stands in for the JSON coder plug-in: JsonEncode and JsonDecode over Hashtable (objects),
// ArrayList (arrays), string, double (numbers), bool and null.
using System.Collections;
using System.Globalization;
using System.Text;

public class JSON
{
	// The value of the text, or null when the text is not JSON.
	public static object JsonDecode(string json)
	{
		try
		{
			int i = 0;
			object value = ParseValue(json, ref i);
			SkipSpace(json, ref i);
			return i == json.Length ? value : null;
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	public static string JsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		Encode(json, sb);
		return sb.ToString();
	}

	static void SkipSpace(string s, ref int i)
	{
		while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
	}

	static void Expect(string s, ref int i, char c)
	{
		SkipSpace(s, ref i);
		if (s[i] != c) throw new System.FormatException("'" + c + "' expected at " + i);
		i++;
	}

	static object ParseValue(string s, ref int i)
	{
		SkipSpace(s, ref i);
		char c = s[i];
		if (c == '{')
		{
			Hashtable table = new Hashtable();
			i++;
			SkipSpace(s, ref i);
			if (s[i] == '}') { i++; return table; }
			while (true)
			{
				SkipSpace(s, ref i);
				string key = ParseString(s, ref i);
				Expect(s, ref i, ':');
				table[key] = ParseValue(s, ref i);
				SkipSpace(s, ref i);
				if (s[i] == ',') { i++; continue; }
				Expect(s, ref i, '}');
				return table;
			}
		}
		if (c == '[')
		{
			ArrayList list = new ArrayList();
			i++;
			SkipSpace(s, ref i);
			if (s[i] == ']') { i++; return list; }
			while (true)
			{
				list.Add(ParseValue(s, ref i));
				SkipSpace(s, ref i);
				if (s[i] == ',') { i++; continue; }
				Expect(s, ref i, ']');
				return list;
			}
		}
		if (c == '"') return ParseString(s, ref i);
		if (string.CompareOrdinal(s, i, "true", 0, 4) == 0) { i += 4; return true; }
		if (string.CompareOrdinal(s, i, "false", 0, 5) == 0) { i += 5; return false; }
		if (string.CompareOrdinal(s, i, "null", 0, 4) == 0) { i += 4; return null; }
		int start = i;
		while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
		return double.Parse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static string ParseString(string s, ref int i)
	{
		if (s[i] != '"') throw new System.FormatException("string expected at " + i);
		StringBuilder sb = new StringBuilder();
		for (i++; s[i] != '"'; i++)
		{
			if (s[i] != '\\') { sb.Append(s[i]); continue; }
			char e = s[++i];
			switch (e)
			{
			case 'b': sb.Append('\b'); break;
			case 'f': sb.Append('\f'); break;
			case 'n': sb.Append('\n'); break;
			case 'r': sb.Append('\r'); break;
			case 't': sb.Append('\t'); break;
			case 'u': sb.Append((char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber)); i += 4; break;
			default: sb.Append(e); break;
			}
		}
		i++;
		return sb.ToString();
	}

	static void Encode(object value, StringBuilder sb)
	{
		if (value == null) sb.Append("null");
		else if (value is string || value is char) EncodeString(value.ToString(), sb);
		else if (value is bool) sb.Append((bool)value ? "true" : "false");
		else if (value is IDictionary)
		{
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				if (!first) sb.Append(',');
				first = false;
				EncodeString(entry.Key.ToString(), sb);
				sb.Append(':');
				Encode(entry.Value, sb);
			}
			sb.Append('}');
		}
		else if (value is IList)
		{
			sb.Append('[');
			bool first = true;
			foreach (object item in (IList)value)
			{
				if (!first) sb.Append(',');
				first = false;
				Encode(item, sb);
			}
			sb.Append(']');
		}
		else if (value is System.IConvertible) sb.Append(System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
		else EncodeString(value.ToString(), sb);
	}

	static void EncodeString(string s, StringBuilder sb)
	{
		sb.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
				break;
			}
		}
		sb.Append('"');
	}
}
