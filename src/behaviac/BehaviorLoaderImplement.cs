/*
 * Fills the AgentMeta registry when Load is called. Two AgentMeta objects are created and stored
 * in AgentMeta._AgentMetas_ under numeric keys, and each is given method objects under numeric
 * method ids. After that, the Agent and GenericAgent types are registered by name. Most methods
 * are lambdas wrapped in CAgentMethod-style adapters that forward to static Agent helpers or to
 * GenericAgent instance members. The five list helpers use nested classes instead: their arguments
 * are parsed from strings in Load into IInstanceMember objects and are only resolved against an
 * agent in Run, so Load must be called on such an object before Run.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace behaviac
{
	public class BehaviorLoaderImplement : BehaviorLoader
	{
		public BehaviorLoaderImplement()
		{
		}

		public override bool Load()
		{
			// Set before either meta block runs; the number is used exactly as written.
			AgentMeta.TotalSignature = 3462557215u;
			{
				// Each meta is built inside its own brace scope, which lets both blocks reuse the
				// local name am_0; the constructor argument and the registry key are two separate
				// numbers.
				AgentMeta am_0 = new AgentMeta(24743406u);
				AgentMeta._AgentMetas_[2436498804u] = am_0;
				// Static method: the lambda receives no agent, so it behaves the same whichever
				// agent invokes it.
				am_0.RegisterMethod(1045109914u, new CAgentStaticMethodVoid<string>((System.String param0) =>        {
					            Agent.LogMessage(param0);
				            }));
				// The five list helpers take parsed property arguments, so each is registered as a
				// fresh instance of a nested class rather than as a lambda.
				am_0.RegisterMethod(2521019022u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorAdd());
				am_0.RegisterMethod(2306090221u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorClear());
				am_0.RegisterMethod(3483755530u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorContains());
				am_0.RegisterMethod(505785840u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorLength());
				am_0.RegisterMethod(502968959u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorRemove());
			}
			{
				// The second meta repeats the first block's method ids for the log message and the
				// five list helpers, and adds the GenericAgent forwarding methods.
				AgentMeta am_0 = new AgentMeta(1165951712u);
				AgentMeta._AgentMetas_[2782606170u] = am_0;
				// Every instance lambda in this block casts self to GenericAgent, so invoking one
				// on an agent of another type throws InvalidCastException. The result is whatever
				// the GenericAgent member returns, including its fallback when no delegate is set.
				am_0.RegisterMethod(2046276203u, new CAgentMethod<bool, string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					        return ((behaviac.GenericAgent)self).CallLuaFunc_Bool(funcName, paramStr);
				        }));
				am_0.RegisterMethod(3916380629u, new CAgentMethod<behaviac.EBTStatus, string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					        return ((behaviac.GenericAgent)self).CallLuaFunc_EBTS(funcName, paramStr);
				        }));
				am_0.RegisterMethod(1708223142u, new CAgentMethod<float, string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					        return ((behaviac.GenericAgent)self).CallLuaFunc_Float(funcName, paramStr);
				        }));
				am_0.RegisterMethod(2151995735u, new CAgentMethod<int, string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					        return ((behaviac.GenericAgent)self).CallLuaFunc_Int(funcName, paramStr);
				        }));
				am_0.RegisterMethod(588912234u, new CAgentMethod<string, string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					        return ((behaviac.GenericAgent)self).CallLuaFunc_String(funcName, paramStr);
				        }));
				am_0.RegisterMethod(549680531u, new CAgentMethodVoid<string, string>((Agent self, System.String funcName, System.String paramStr) =>        {
					((behaviac.GenericAgent)self).CallLuaFunc_Void(funcName, paramStr);
				}));
				// The getters take one name argument; the setters further down take a name plus a
				// typed value and return nothing.
				am_0.RegisterMethod(1597734069u, new CAgentMethod<bool, string>((Agent self, System.String name) =>        {
					        return ((behaviac.GenericAgent)self).GetValue_Bool(name);
				        }));
				am_0.RegisterMethod(1995978834u, new CAgentMethod<float, string>((Agent self, System.String name) =>        {
					        return ((behaviac.GenericAgent)self).GetValue_Float(name);
				        }));
				am_0.RegisterMethod(213121728u, new CAgentMethod<int, string>((Agent self, System.String name) =>        {
					        return ((behaviac.GenericAgent)self).GetValue_Int(name);
				        }));
				am_0.RegisterMethod(931490682u, new CAgentMethod<string, string>((Agent self, System.String name) =>        {
					        return ((behaviac.GenericAgent)self).GetValue_String(name);
				        }));
				am_0.RegisterMethod(1045109914u, new CAgentStaticMethodVoid<string>((System.String param0) =>        {
					            Agent.LogMessage(param0);
				            }));
				am_0.RegisterMethod(539348930u, new CAgentMethodVoid<string, bool>((Agent self, System.String name, System.Boolean value) =>        {
					((behaviac.GenericAgent)self).SetValue_Bool(name, value);
				}));
				am_0.RegisterMethod(3102130814u, new CAgentMethodVoid<string, float>((Agent self, System.String name, System.Single value) =>        {
					((behaviac.GenericAgent)self).SetValue_Float(name, value);
				}));
				am_0.RegisterMethod(2014131852u, new CAgentMethodVoid<string, int>((Agent self, System.String name, System.Int32 value) =>        {
					((behaviac.GenericAgent)self).SetValue_Int(name, value);
				}));
				am_0.RegisterMethod(93526371u, new CAgentMethodVoid<string, string>((Agent self, System.String name, System.String value) =>        {
					((behaviac.GenericAgent)self).SetValue_String(name, value);
				}));
				am_0.RegisterMethod(2521019022u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorAdd());
				am_0.RegisterMethod(2306090221u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorClear());
				am_0.RegisterMethod(3483755530u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorContains());
				am_0.RegisterMethod(505785840u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorLength());
				am_0.RegisterMethod(502968959u, new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorRemove());
			}
			// Types are registered only after both metas are filled. Load always returns true,
			// because no step here reports failure.
			AgentMeta.Register<Agent>("behaviac.Agent");
			AgentMeta.Register<GenericAgent>("behaviac.GenericAgent");
			return true;
		}

		/// <summary>
		/// Reverses only the two type registrations made at the end of Load, and always returns
		/// true.
		/// </summary>
		public override bool UnLoad()
		{
			AgentMeta.UnRegister<Agent>("behaviac.Agent");
			AgentMeta.UnRegister<GenericAgent>("behaviac.GenericAgent");
			return true;
		}

		/// <summary>
		/// Void method object whose two arguments are held as unresolved IInstanceMember values
		/// between Load and Run.
		/// </summary>
		private class CMethod_behaviac_Agent_VectorAdd : CAgentMethodVoidBase
		{
			private IInstanceMember _param0;

			private IInstanceMember _param1;

			public CMethod_behaviac_Agent_VectorAdd()
			{
			}

			/// <summary>
			/// Used by Clone; it passes rhs on to the base copy constructor.
			/// </summary>
			public CMethod_behaviac_Agent_VectorAdd(BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorAdd rhs) : base(rhs)
			{
			}

			public override IMethod Clone()
			{
				// Each call yields a new object, so callers get a separate instance from the one
				// registered in the meta.
				return new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorAdd(this);
			}

			/// <summary>
			/// paramStrs must hold at least two strings, otherwise indexing throws. Index 0 is
			/// parsed as an IList property and index 1 as an object property, and the instance
			/// string goes into the base field _instance.
			/// </summary>
			public override void Load(string instance, string[] paramStrs)
			{
				this._instance = instance;
				this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
				this._param1 = AgentMeta.ParseProperty<System.Object>(paramStrs[1]);
			}

			/// <summary>
			/// Both arguments are read from self on every call rather than cached. If the first one
			/// yields something that is not an IList, the cast throws InvalidCastException; a null
			/// value passes the cast and reaches VectorAdd as null.
			/// </summary>
			public override void Run(Agent self)
			{
				
				behaviac.Agent.VectorAdd(((System.Collections.IList)this._param0.GetValueObject(self)), this._param1.GetValueObject(self));
			}
		}

		/// <summary>
		/// Single-argument version of the VectorAdd pattern; paramStrs needs at least one element.
		/// </summary>
		private class CMethod_behaviac_Agent_VectorClear : CAgentMethodVoidBase
		{
			private IInstanceMember _param0;

			public CMethod_behaviac_Agent_VectorClear()
			{
			}

			public CMethod_behaviac_Agent_VectorClear(BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorClear rhs) : base(rhs)
			{
			}

			public override IMethod Clone()
			{
				return new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorClear(this);
			}

			public override void Load(string instance, string[] paramStrs)
			{
				this._instance = instance;
				this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
			}

			public override void Run(Agent self)
			{
				
				behaviac.Agent.VectorClear(((System.Collections.IList)this._param0.GetValueObject(self)));
			}
		}

		/// <summary>
		/// Returning method object: Run stores the bool result in the base field _returnValue
		/// instead of returning it.
		/// </summary>
		private class CMethod_behaviac_Agent_VectorContains : CAgentMethodBase<System.Boolean>
		{
			private IInstanceMember _param0;

			private IInstanceMember _param1;

			public CMethod_behaviac_Agent_VectorContains()
			{
			}

			public CMethod_behaviac_Agent_VectorContains(BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorContains rhs) : base(rhs)
			{
			}

			public override IMethod Clone()
			{
				return new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorContains(this);
			}

			public override void Load(string instance, string[] paramStrs)
			{
				this._instance = instance;
				this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
				this._param1 = AgentMeta.ParseProperty<System.Object>(paramStrs[1]);
			}

			public override void Run(Agent self)
			{
				
				_returnValue.value = behaviac.Agent.VectorContains(((System.Collections.IList)this._param0.GetValueObject(self)), this._param1.GetValueObject(self));
			}
		}

		/// <summary>
		/// Int counterpart of VectorContains; after Run, the list length is held in
		/// _returnValue.value.
		/// </summary>
		private class CMethod_behaviac_Agent_VectorLength : CAgentMethodBase<System.Int32>
		{
			private IInstanceMember _param0;

			public CMethod_behaviac_Agent_VectorLength()
			{
			}

			public CMethod_behaviac_Agent_VectorLength(BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorLength rhs) : base(rhs)
			{
			}

			public override IMethod Clone()
			{
				return new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorLength(this);
			}

			public override void Load(string instance, string[] paramStrs)
			{
				this._instance = instance;
				this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
			}

			public override void Run(Agent self)
			{
				
				_returnValue.value = behaviac.Agent.VectorLength(((System.Collections.IList)this._param0.GetValueObject(self)));
			}
		}

		/// <summary>
		/// Same shape and argument rules as VectorAdd, forwarding to Agent.VectorRemove.
		/// </summary>
		private class CMethod_behaviac_Agent_VectorRemove : CAgentMethodVoidBase
		{
			private IInstanceMember _param0;

			private IInstanceMember _param1;

			public CMethod_behaviac_Agent_VectorRemove()
			{
			}

			public CMethod_behaviac_Agent_VectorRemove(BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorRemove rhs) : base(rhs)
			{
			}

			public override IMethod Clone()
			{
				return new BehaviorLoaderImplement.CMethod_behaviac_Agent_VectorRemove(this);
			}

			public override void Load(string instance, string[] paramStrs)
			{
				this._instance = instance;
				this._param0 = AgentMeta.ParseProperty<System.Collections.IList>(paramStrs[0]);
				this._param1 = AgentMeta.ParseProperty<System.Object>(paramStrs[1]);
			}

			public override void Run(Agent self)
			{
				
				behaviac.Agent.VectorRemove(((System.Collections.IList)this._param0.GetValueObject(self)), this._param1.GetValueObject(self));
			}
		}
	}
}
