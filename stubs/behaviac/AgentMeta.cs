// Stand-in for the behaviac runtime's metadata side: AgentMeta (method tables by id, the agent type
// registry, ParseProperty), IMethod, IInstanceMember and the method classes that generated loaders
// construct. A method parses its parameter texts in Load and evaluates them on the agent in Run.
// Parameter rule: a text that names one of the agent's variables reads that variable when the method
// runs; any other text is a constant, converted to the parameter's type.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace behaviac
{
	public interface IInstanceMember
	{
		object GetValueObject(Agent self);
	}

	public interface IMethod
	{
		IMethod Clone();

		void Load(string instance, string[] paramStrs);

		void Run(Agent self);

		/// <summary>The result of the last Run; null for a method without one.</summary>
		object ReturnValue { get; }
	}

	public class AgentMeta
	{
		public static uint TotalSignature = 0;

		public static Dictionary<uint, AgentMeta> _AgentMetas_ = new Dictionary<uint, AgentMeta>();

		private static readonly Dictionary<string, Type> ms_agentTypes = new Dictionary<string, Type>();

		private readonly uint m_signature;

		private readonly Dictionary<uint, IMethod> m_methods = new Dictionary<uint, IMethod>();

		public AgentMeta(uint signature)
		{
			m_signature = signature;
		}

		public void RegisterMethod(uint methodId, IMethod method)
		{
			m_methods[methodId] = method;
		}

		public IMethod GetMethod(uint methodId)
		{
			IMethod method;
			return m_methods.TryGetValue(methodId, out method) ? method : null;
		}

		public static void Register<T>(string typeName) where T : Agent
		{
			ms_agentTypes[typeName] = typeof(T);
		}

		public static void UnRegister<T>(string typeName) where T : Agent
		{
			ms_agentTypes.Remove(typeName);
		}

		public static Type GetAgentType(string typeName)
		{
			Type type;
			return ms_agentTypes.TryGetValue(typeName, out type) ? type : null;
		}

		public static IInstanceMember ParseProperty<T>(string text)
		{
			return new Property<T>(text);
		}

		private class Property<T> : IInstanceMember
		{
			private readonly string m_text;

			public Property(string text)
			{
				m_text = text;
			}

			public object GetValueObject(Agent self)
			{
				object value;
				if (self.TryGetVariable(m_text, out value))
				{
					return value;
				}
				if (typeof(T) == typeof(object))
				{
					return m_text;
				}
				return Convert.ChangeType(m_text, typeof(T), CultureInfo.InvariantCulture);
			}
		}
	}

	public class ReturnSlot<T>
	{
		public T value;
	}

	public abstract class CAgentMethodVoidBase : IMethod
	{
		protected string _instance;

		public CAgentMethodVoidBase()
		{
		}

		public CAgentMethodVoidBase(CAgentMethodVoidBase rhs)
		{
			_instance = rhs._instance;
		}

		public abstract IMethod Clone();

		public abstract void Load(string instance, string[] paramStrs);

		public abstract void Run(Agent self);

		public virtual object ReturnValue
		{
			get { return null; }
		}
	}

	public abstract class CAgentMethodBase<T> : CAgentMethodVoidBase
	{
		protected ReturnSlot<T> _returnValue = new ReturnSlot<T>();

		public CAgentMethodBase()
		{
		}

		public CAgentMethodBase(CAgentMethodBase<T> rhs) : base(rhs)
		{
		}

		public override object ReturnValue
		{
			get { return _returnValue.value; }
		}
	}

	public class CAgentMethod<R, P1> : CAgentMethodBase<R>
	{
		private readonly Func<Agent, P1, R> _fp;
		private IInstanceMember _p1;

		public CAgentMethod(Func<Agent, P1, R> fp)
		{
			_fp = fp;
		}

		public override IMethod Clone()
		{
			return new CAgentMethod<R, P1>(_fp);
		}

		public override void Load(string instance, string[] paramStrs)
		{
			_instance = instance;
			_p1 = AgentMeta.ParseProperty<P1>(paramStrs[0]);
		}

		public override void Run(Agent self)
		{
			_returnValue.value = _fp(self, (P1)_p1.GetValueObject(self));
		}
	}

	public class CAgentMethod<R, P1, P2> : CAgentMethodBase<R>
	{
		private readonly Func<Agent, P1, P2, R> _fp;
		private IInstanceMember _p1;
		private IInstanceMember _p2;

		public CAgentMethod(Func<Agent, P1, P2, R> fp)
		{
			_fp = fp;
		}

		public override IMethod Clone()
		{
			return new CAgentMethod<R, P1, P2>(_fp);
		}

		public override void Load(string instance, string[] paramStrs)
		{
			_instance = instance;
			_p1 = AgentMeta.ParseProperty<P1>(paramStrs[0]);
			_p2 = AgentMeta.ParseProperty<P2>(paramStrs[1]);
		}

		public override void Run(Agent self)
		{
			_returnValue.value = _fp(self, (P1)_p1.GetValueObject(self), (P2)_p2.GetValueObject(self));
		}
	}

	public class CAgentMethodVoid<P1, P2> : CAgentMethodVoidBase
	{
		private readonly Action<Agent, P1, P2> _fp;
		private IInstanceMember _p1;
		private IInstanceMember _p2;

		public CAgentMethodVoid(Action<Agent, P1, P2> fp)
		{
			_fp = fp;
		}

		public override IMethod Clone()
		{
			return new CAgentMethodVoid<P1, P2>(_fp);
		}

		public override void Load(string instance, string[] paramStrs)
		{
			_instance = instance;
			_p1 = AgentMeta.ParseProperty<P1>(paramStrs[0]);
			_p2 = AgentMeta.ParseProperty<P2>(paramStrs[1]);
		}

		public override void Run(Agent self)
		{
			_fp(self, (P1)_p1.GetValueObject(self), (P2)_p2.GetValueObject(self));
		}
	}

	public class CAgentStaticMethodVoid<P1> : CAgentMethodVoidBase
	{
		private readonly Action<P1> _fp;
		private IInstanceMember _p1;

		public CAgentStaticMethodVoid(Action<P1> fp)
		{
			_fp = fp;
		}

		public override IMethod Clone()
		{
			return new CAgentStaticMethodVoid<P1>(_fp);
		}

		public override void Load(string instance, string[] paramStrs)
		{
			_instance = instance;
			_p1 = AgentMeta.ParseProperty<P1>(paramStrs[0]);
		}

		public override void Run(Agent self)
		{
			_fp((P1)_p1.GetValueObject(self));
		}
	}
}
