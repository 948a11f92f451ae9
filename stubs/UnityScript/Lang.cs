// Stands in for the UnityScript runtime: its growable Array and the helpers the compiled scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> m_items = new List<object>();

		public int length { get { return m_items.Count; } }
		public object this[int index] { get { return m_items[index]; } set { m_items[index] = value; } }
		public void Push(object value) { m_items.Add(value); }
		public void Add(object value) { m_items.Add(value); }
		public void RemoveAt(int index) { m_items.RemoveAt(index); }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		// A Transform enumerates its children.
		public static IEnumerator GetEnumerator(object o) { return ((IEnumerable)o).GetEnumerator(); }
		// Writes a loop variable changed in the body back into a collection of values; the scripts loop over objects only.
		public static void Update(IEnumerator e, object value) { }
	}
}
