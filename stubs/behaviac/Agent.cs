// Stand-in for the behaviac runtime's agent side: BehaviorLoader, EBTStatus, and Agent with the
// variables that a tree's properties live in, LogMessage and the list (Vector) helpers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace behaviac
{
	public enum EBTStatus
	{
		BT_INVALID,
		BT_SUCCESS,
		BT_FAILURE,
		BT_RUNNING
	}

	public abstract class BehaviorLoader
	{
		public abstract bool Load();

		public abstract bool UnLoad();
	}

	public class Agent
	{
		private readonly Dictionary<string, object> m_variables = new Dictionary<string, object>();

		public void SetVariable(string name, object value)
		{
			m_variables[name] = value;
		}

		public bool TryGetVariable(string name, out object value)
		{
			return m_variables.TryGetValue(name, out value);
		}

		public static void LogMessage(string message)
		{
			Console.WriteLine("[behaviac] " + message);
		}

		public static void VectorAdd(IList vector, object element)
		{
			vector.Add(element);
		}

		public static void VectorClear(IList vector)
		{
			vector.Clear();
		}

		public static bool VectorContains(IList vector, object element)
		{
			return vector.Contains(element);
		}

		public static int VectorLength(IList vector)
		{
			return vector.Count;
		}

		public static void VectorRemove(IList vector, object element)
		{
			vector.Remove(element);
		}
	}
}
