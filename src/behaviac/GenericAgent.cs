/*
 * Lets outside code supply an agent's behaviour through delegates. Each of the fourteen typed
 * entry points forwards to one stored delegate, and the matching Add method installs that
 * delegate. The CallLuaFunc_* methods take a function name and a parameter string, the GetValue_*
 * methods take a name, and the SetValue_* methods take a name and a value. These are the members
 * that the second meta in BehaviorLoaderImplement reaches through its lambdas. When a delegate has
 * not been set, calls fall back to a default result instead of throwing.
 */
namespace behaviac
{
	/// <summary>
	/// Each delegate type below pairs with exactly one private field and one Add method.
	/// </summary>
	public class GenericAgent : Agent
	{
		public delegate bool GenericDelegateReturnsBool(string funcName, string paramStr);
		public delegate EBTStatus GenericDelegateReturnsEBTS(string funcName, string paramStr);
		public delegate float GenericDelegateReturnsFloat(string funcName, string paramStr);
		public delegate int GenericDelegateReturnsInt(string funcName, string paramStr);
		public delegate string GenericDelegateReturnsString(string funcName, string paramStr);
		public delegate void GenericDelegateReturnsVoid(string funcName, string paramStr);
		public delegate bool GetBoolDelegate(string name);
		public delegate float GetFloatDelegate(string name);
		public delegate int GetIntDelegate(string name);
		public delegate string GetStringDelegate(string name);
		public delegate void SetBoolDelegate(string name, bool value);
		public delegate void SetFloatDelegate(string name, float value);
		public delegate void SetIntDelegate(string name, int value);
		public delegate void SetStringDelegate(string name, string value);

		/// <summary>
		/// All fields start null, so every entry point returns its default until the matching Add
		/// method is called.
		/// </summary>
		private GenericDelegateReturnsEBTS m_genericDelegateReturnsEBTS;
		private GenericDelegateReturnsVoid m_genericDelegateReturnsVoid;
		private GenericDelegateReturnsInt m_genericDelegateReturnsInt;
		private GenericDelegateReturnsFloat m_genericDelegateReturnsFloat;
		private GenericDelegateReturnsString m_genericDelegateReturnsString;
		private GenericDelegateReturnsBool m_genericDelegateReturnsBool;
		private SetIntDelegate m_setIntDelegate;
		private SetFloatDelegate m_setFloatDelegate;
		private SetStringDelegate m_setStringDelegate;
		private SetBoolDelegate m_setBoolDelegate;
		private GetIntDelegate m_getIntDelegate;
		private GetFloatDelegate m_getFloatDelegate;
		private GetStringDelegate m_getStringDelegate;
		private GetBoolDelegate m_getBoolDelegate;

		public GenericAgent() : base()
		{
		}

		/// <summary>
		/// Returns false when no delegate is set, so a missing handler looks the same to the caller
		/// as a handler that answered false.
		/// </summary>
		public bool CallLuaFunc_Bool(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsBool != null)
			{
				return this.m_genericDelegateReturnsBool(funcName, paramStr);
			}

			return false;
		}

		/// <summary>
		/// Falls back to BT_FAILURE, so a tree node that calls this without a handler reports
		/// failure.
		/// </summary>
		public EBTStatus CallLuaFunc_EBTS(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsEBTS != null)
			{
				return this.m_genericDelegateReturnsEBTS(funcName, paramStr);
			}

			return EBTStatus.BT_FAILURE;
		}

		public float CallLuaFunc_Float(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsFloat != null)
			{
				return this.m_genericDelegateReturnsFloat(funcName, paramStr);
			}

			return 0.0f;
		}

		public int CallLuaFunc_Int(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsInt != null)
			{
				return this.m_genericDelegateReturnsInt(funcName, paramStr);
			}

			return 0;
		}

		/// <summary>
		/// The fallback is string.Empty rather than null when no handler is set.
		/// </summary>
		public string CallLuaFunc_String(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsString != null)
			{
				return this.m_genericDelegateReturnsString(funcName, paramStr);
			}

			return string.Empty;
		}

		/// <summary>
		/// With no delegate set, the call is silently skipped.
		/// </summary>
		public void CallLuaFunc_Void(string funcName, string paramStr)
		{
			if (this.m_genericDelegateReturnsVoid != null)
			{
				this.m_genericDelegateReturnsVoid(funcName, paramStr);
			}
		}

		/// <summary>
		/// Getter fallbacks match the CallLuaFunc ones: false, 0.0f, 0 and string.Empty.
		/// </summary>
		public bool GetValue_Bool(string name)
		{
			if (this.m_getBoolDelegate != null)
			{
				return this.m_getBoolDelegate(name);
			}

			return false;
		}

		public float GetValue_Float(string name)
		{
			if (this.m_getFloatDelegate != null)
			{
				return this.m_getFloatDelegate(name);
			}

			return 0.0f;
		}

		public int GetValue_Int(string name)
		{
			if (this.m_getIntDelegate != null)
			{
				return this.m_getIntDelegate(name);
			}

			return 0;
		}

		public string GetValue_String(string name)
		{
			if (this.m_getStringDelegate != null)
			{
				return this.m_getStringDelegate(name);
			}

			return string.Empty;
		}

		/// <summary>
		/// Setters without a delegate drop the value; nothing is stored on the agent itself.
		/// </summary>
		public void SetValue_Bool(string name, bool value)
		{
			if (this.m_setBoolDelegate != null)
			{
				this.m_setBoolDelegate(name, value);
			}
		}

		public void SetValue_Float(string name, float value)
		{
			if (this.m_setFloatDelegate != null)
			{
				this.m_setFloatDelegate(name, value);
			}
		}

		public void SetValue_Int(string name, int value)
		{
			if (this.m_setIntDelegate != null)
			{
				this.m_setIntDelegate(name, value);
			}
		}

		public void SetValue_String(string name, string value)
		{
			if (this.m_setStringDelegate != null)
			{
				this.m_setStringDelegate(name, value);
			}
		}

		/// <summary>
		/// Assignment replaces any earlier delegate rather than combining with it, so only the last
		/// one passed is kept. Passing null restores the default result.
		/// </summary>
		public void AddGenericDelegateReturnsEBTS(GenericDelegateReturnsEBTS dlg)
		{
			this.m_genericDelegateReturnsEBTS = dlg;
		}

		public void AddGenericDelegateReturnsVoid(GenericDelegateReturnsVoid dlg)
		{
			this.m_genericDelegateReturnsVoid = dlg;
		}

		public void AddGenericDelegateReturnsInt(GenericDelegateReturnsInt dlg)
		{
			this.m_genericDelegateReturnsInt = dlg;
		}

		public void AddGenericDelegateReturnsFloat(GenericDelegateReturnsFloat dlg)
		{
			this.m_genericDelegateReturnsFloat = dlg;
		}

		public void AddGenericDelegateReturnsString(GenericDelegateReturnsString dlg)
		{
			this.m_genericDelegateReturnsString = dlg;
		}

		public void AddGenericDelegateReturnsBool(GenericDelegateReturnsBool dlg)
		{
			this.m_genericDelegateReturnsBool = dlg;
		}

		public void AddSetIntDelegate(SetIntDelegate dlg)
		{
			this.m_setIntDelegate = dlg;
		}

		public void AddSetFloatDelegate(SetFloatDelegate dlg)
		{
			this.m_setFloatDelegate = dlg;
		}

		public void AddSetStringDelegate(SetStringDelegate dlg)
		{
			this.m_setStringDelegate = dlg;
		}

		public void AddSetBoolDelegate(SetBoolDelegate dlg)
		{
			this.m_setBoolDelegate = dlg;
		}

		public void AddGetIntDelegate(GetIntDelegate dlg)
		{
			this.m_getIntDelegate = dlg;
		}

		public void AddGetFloatDelegate(GetFloatDelegate dlg)
		{
			this.m_getFloatDelegate = dlg;
		}

		public void AddGetStringDelegate(GetStringDelegate dlg)
		{
			this.m_getStringDelegate = dlg;
		}

		public void AddGetBoolDelegate(GetBoolDelegate dlg)
		{
			this.m_getBoolDelegate = dlg;
		}

	}
}
