// Stand-in for the SimpleJSON library: JSON nodes with string/int indexers, write-through placeholders for missing keys, JSON text out, parsing through System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public abstract class JSONNode
	{
		public virtual JSONNode this[string key]
		{
			get { return new JSONLazyCreator(this, key); }
			set { }
		}

		public virtual JSONNode this[int index]
		{
			get { return new JSONLazyCreator(this, index); }
			set { }
		}

		public virtual string Value
		{
			get { return string.Empty; }
			set { }
		}

		public virtual int Count
		{
			get { return 0; }
		}

		// True only for the placeholder of a missing key that nothing has written through yet.
		internal virtual bool IsMissing
		{
			get { return false; }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		public virtual int AsInt
		{
			get
			{
				int i;
				double d;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				{
					return i;
				}
				if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				{
					return (int)d;
				}
				return 0;
			}
			set { }
		}

		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			Write(text);
			return text.ToString();
		}

		internal abstract void Write(StringBuilder text);

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s, false);
		}

		public static implicit operator string(JSONNode node)
		{
			return node == null ? null : node.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsMissing;
			JSONNode other = b as JSONNode;
			bool bNull = ReferenceEquals(b, null) || (!ReferenceEquals(other, null) && other.IsMissing);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal static JSONNode OrNull(JSONNode item)
		{
			return ReferenceEquals(item, null) ? new JSONData(null, false) : item;
		}

		internal static void WriteString(StringBuilder text, string s)
		{
			text.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': text.Append("\\\""); break;
					case '\\': text.Append("\\\\"); break;
					case '\n': text.Append("\\n"); break;
					case '\r': text.Append("\\r"); break;
					case '\t': text.Append("\\t"); break;
					case '\b': text.Append("\\b"); break;
					case '\f': text.Append("\\f"); break;
					default:
						if (c < ' ')
						{
							text.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							text.Append(c);
						}
						break;
				}
			}
			text.Append('"');
		}
	}

	public class JSONClass : JSONNode
	{
		readonly OrderedDictionary<string, JSONNode> members = new OrderedDictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode found;
				if (key != null && members.TryGetValue(key, out found))
				{
					return found;
				}
				return new JSONLazyCreator(this, key);
			}
			set { Add(key, value); }
		}

		public override JSONNode this[int index]
		{
			get
			{
				if (index >= 0 && index < members.Count)
				{
					return members.GetAt(index).Value;
				}
				return new JSONLazyCreator(this, index);
			}
			set
			{
				if (index >= 0 && index < members.Count)
				{
					members.SetAt(index, OrNull(value));
				}
			}
		}

		public override int Count
		{
			get { return members.Count; }
		}

		public override void Add(string key, JSONNode item)
		{
			// A null key is stored under the empty key, so a later null or empty key replaces that
			// entry; SimpleJSON instead adds an item with a null or empty key under a fresh random
			// key.
			members[key ?? string.Empty] = OrNull(item);
		}

		internal override void Write(StringBuilder text)
		{
			text.Append('{');
			bool first = true;
			foreach (KeyValuePair<string, JSONNode> member in members)
			{
				if (!first)
				{
					text.Append(',');
				}
				first = false;
				WriteString(text, member.Key);
				text.Append(':');
				member.Value.Write(text);
			}
			text.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			get
			{
				if (index >= 0 && index < items.Count)
				{
					return items[index];
				}
				return new JSONLazyCreator(this, index);
			}
			set
			{
				// Writing past the end appends, as SimpleJSON does.
				if (index >= 0 && index < items.Count)
				{
					items[index] = OrNull(value);
				}
				else
				{
					items.Add(OrNull(value));
				}
			}
		}

		public override JSONNode this[string key]
		{
			get { return new JSONLazyCreator(this, key); }
			set { items.Add(OrNull(value)); }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override void Add(string key, JSONNode item)
		{
			items.Add(OrNull(item));
		}

		internal override void Write(StringBuilder text)
		{
			text.Append('[');
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
				{
					text.Append(',');
				}
				items[i].Write(text);
			}
			text.Append(']');
		}
	}

	// A leaf: a string, or a number / true / false / null kept as its JSON text.
	internal class JSONData : JSONNode
	{
		string value;
		bool literal;

		public JSONData(string value, bool literal)
		{
			this.value = value;
			this.literal = literal;
		}

		public override string Value
		{
			get { return value; }
			set
			{
				this.value = value;
				literal = false;
			}
		}

		public override int AsInt
		{
			get { return base.AsInt; }
			set
			{
				this.value = value.ToString(CultureInfo.InvariantCulture);
				literal = true;
			}
		}

		internal override void Write(StringBuilder text)
		{
			if (value == null)
			{
				text.Append("null");
			}
			else if (literal)
			{
				text.Append(value);
			}
			else
			{
				WriteString(text, value);
			}
		}
	}

	// What reading a missing key or index gives: equals null until something is written through it,
	// then it puts a real node (and any missing containers above it) into the tree.
	internal class JSONLazyCreator : JSONNode
	{
		readonly JSONNode parent;
		readonly string key;
		readonly int index;
		JSONNode real;

		public JSONLazyCreator(JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		public JSONLazyCreator(JSONNode parent, int index)
		{
			this.parent = parent;
			this.index = index;
		}

		internal override bool IsMissing
		{
			get { return ReferenceEquals(real, null); }
		}

		JSONNode Become(JSONNode node)
		{
			if (ReferenceEquals(real, null))
			{
				real = node;
				if (key != null)
				{
					parent[key] = node;
				}
				else
				{
					parent[index] = node;
				}
			}
			return real;
		}

		public override JSONNode this[string k]
		{
			get { return ReferenceEquals(real, null) ? new JSONLazyCreator(this, k) : real[k]; }
			set { Become(new JSONClass())[k] = value; }
		}

		public override JSONNode this[int i]
		{
			get { return ReferenceEquals(real, null) ? new JSONLazyCreator(this, i) : real[i]; }
			set { Become(new JSONArray())[i] = value; }
		}

		public override string Value
		{
			get { return ReferenceEquals(real, null) ? string.Empty : real.Value; }
			set { Become(new JSONData(null, false)).Value = value; }
		}

		public override int AsInt
		{
			get { return ReferenceEquals(real, null) ? 0 : real.AsInt; }
			set { Become(new JSONData(null, false)).AsInt = value; }
		}

		public override int Count
		{
			get { return ReferenceEquals(real, null) ? 0 : real.Count; }
		}

		public override void Add(string k, JSONNode item)
		{
			Become(k == null ? (JSONNode)new JSONArray() : new JSONClass()).Add(k, item);
		}

		internal override void Write(StringBuilder text)
		{
			if (ReferenceEquals(real, null))
			{
				text.Append("null");
			}
			else
			{
				real.Write(text);
			}
		}
	}

	public static class JSON
	{
		// Returns null when the text is not JSON.
		public static JSONNode Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(text))
				{
					return Convert(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static JSONNode Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, Convert(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(null, Convert(item));
					}
					return array;
				case JsonValueKind.String:
					return new JSONData(element.GetString(), false);
				case JsonValueKind.Null:
					return new JSONData(null, false);
				default:
					return new JSONData(element.GetRawText(), true);
			}
		}
	}
}
