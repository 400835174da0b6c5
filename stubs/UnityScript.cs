// Stand-in for the UnityScript runtime that Unity ships: UnityScript.Lang's Array and parseInt.
using System.Collections.Generic;

namespace UnityScript.Lang {
public class Array {
	readonly List<object> items = new List<object>();
	public int length => items.Count;
	public object this[int index] { get => items[index]; set => items[index] = value; }
	public void Add (object item) => items.Add(item);
	public void RemoveAt (int index) => items.RemoveAt(index);
}

public static class UnityBuiltins {
	// Leading digits, as UnityScript's parseInt reads them; 0 when there are none.
	public static int parseInt (string s) {
		int i = 0, n = 0;
		bool negative = s.StartsWith("-");
		if (negative) i = 1;
		for (; i < s.Length && char.IsDigit(s[i]); i++) n = n * 10 + (s[i] - '0');
		return negative ? -n : n;
	}
}
}
