// Stand-in for Unity's UnityScript/Boo script runtime (not the real thing): the helpers that scripts converted from UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		class ArrayEnumerator : IEnumerator
		{
			internal Array array;
			internal int index = -1;
			public object Current { get { return array.GetValue(index); } }
			public bool MoveNext() { return ++index < array.Length; }
			public void Reset() { index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			return obj is Array ? new ArrayEnumerator { array = (Array)obj } : ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			if (e is ArrayEnumerator) ((ArrayEnumerator)e).array.SetValue(newValue, ((ArrayEnumerator)e).index);
		}
	}
}
