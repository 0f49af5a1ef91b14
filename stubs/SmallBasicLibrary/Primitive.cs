// Stand-in for Microsoft Small Basic's Primitive: the one value type of a Small Basic program,
// a number, a text or an array, written from how Gomoku uses it.
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
	public struct Primitive
	{
		// null while unset, else a double, a string or a Dictionary<string, Primitive>
		readonly object value;

		Primitive(object value)
		{
			this.value = value;
		}

		public static implicit operator Primitive(double number)
		{
			return new Primitive(number);
		}

		public static implicit operator Primitive(string text)
		{
			return new Primitive(text);
		}

		// The number this value stands for: unset counts as 0; null for a text that is no number
		double? Number
		{
			get
			{
				double number;
				if (value == null || value is double)
				{
					return (double?)value ?? 0d;
				}
				return double.TryParse(value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : (double?)null;
			}
		}

		internal double ToNumber()
		{
			return Number ?? 0d;
		}

		internal float ToSingle()
		{
			return (float)ToNumber();
		}

		public override string ToString()
		{
			return value is double ? ((double)value).ToString(CultureInfo.InvariantCulture) : value as string ?? "";
		}

		public static Primitive operator +(Primitive a, Primitive b)
		{
			if (a.Number.HasValue && b.Number.HasValue)
			{
				return a.Number.Value + b.Number.Value;
			}
			return a.ToString() + b.ToString();
		}

		public static Primitive operator -(Primitive a, Primitive b)
		{
			return (a.Number ?? 0d) - (b.Number ?? 0d);
		}

		public static Primitive operator *(Primitive a, Primitive b)
		{
			return (a.Number ?? 0d) * (b.Number ?? 0d);
		}

		public static Primitive operator /(Primitive a, Primitive b)
		{
			return (a.Number ?? 0d) / (b.Number ?? 0d);
		}

		// Compares as numbers when both are numbers, else as texts
		static int Compare(Primitive a, Primitive b)
		{
			if (a.Number.HasValue && b.Number.HasValue)
			{
				return a.Number.Value.CompareTo(b.Number.Value);
			}
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}

		public static bool operator ==(Primitive a, Primitive b)
		{
			return Compare(a, b) == 0;
		}

		public static bool operator !=(Primitive a, Primitive b)
		{
			return Compare(a, b) != 0;
		}

		public static bool operator <(Primitive a, Primitive b)
		{
			return Compare(a, b) < 0;
		}

		public static bool operator >(Primitive a, Primitive b)
		{
			return Compare(a, b) > 0;
		}

		public static bool operator <=(Primitive a, Primitive b)
		{
			return Compare(a, b) <= 0;
		}

		public static bool operator >=(Primitive a, Primitive b)
		{
			return Compare(a, b) >= 0;
		}

		public override bool Equals(object other)
		{
			return other is Primitive && this == (Primitive)other;
		}

		public override int GetHashCode()
		{
			return Number.HasValue ? Number.Value.GetHashCode() : ToString().GetHashCode();
		}

		public static Primitive GetArrayValue(Primitive array, Primitive index)
		{
			Primitive item;
			var items = array.value as Dictionary<string, Primitive>;
			return items != null && items.TryGetValue(index.ToString(), out item) ? item : default(Primitive);
		}

		// Gives back a copy of the array with that one entry set; the array passed in stays as it was
		public static Primitive SetArrayValue(Primitive item, Primitive array, Primitive index)
		{
			var items = array.value is Dictionary<string, Primitive> ? new Dictionary<string, Primitive>((Dictionary<string, Primitive>)array.value) : new Dictionary<string, Primitive>();
			items[index.ToString()] = item;
			return new Primitive(items);
		}
	}
}
