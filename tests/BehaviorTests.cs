/*
 * Exercises BehaviorLoaderImplement against the behaviac stub: Load must fill AgentMeta with two
 * method tables, a signature total and two agent types, and UnLoad must drop the types; the Run
 * helper takes a method by id from one table, loads its parameter texts and runs it on an agent,
 * so each id is judged by its effect.
 */
using System.Collections.Generic;
using behaviac;
using Xunit;

public class BehaviorTests
{
	private const uint GenericMeta = 2782606170u;

	private static object Run(Agent agent, uint methodId, params string[] paramStrs)
	{
		new BehaviorLoaderImplement().Load();
		// Cloning leaves the registered method untouched; the stub's Clone copies only the
		// delegate, so Load must follow before Run.
		IMethod method = AgentMeta._AgentMetas_[GenericMeta].GetMethod(methodId).Clone();
		method.Load(null, paramStrs);
		method.Run(agent);
		return method.ReturnValue;
	}

	[Fact]
	public void LoadRegistersMetasMethodsAndTypesAndUnLoadRemovesTheTypes()
	{
		BehaviorLoaderImplement loader = new BehaviorLoaderImplement();
		Assert.True(loader.Load());
		Assert.Equal(3462557215u, AgentMeta.TotalSignature);
		foreach (uint id in new uint[] { 1045109914u, 2521019022u, 2306090221u, 3483755530u, 505785840u, 502968959u })
		{
			Assert.NotNull(AgentMeta._AgentMetas_[2436498804u].GetMethod(id));
			Assert.NotNull(AgentMeta._AgentMetas_[GenericMeta].GetMethod(id));
		}
		foreach (uint id in new uint[] { 2046276203u, 3916380629u, 1708223142u, 2151995735u, 588912234u, 549680531u, 1597734069u,
			1995978834u, 213121728u, 931490682u, 539348930u, 3102130814u, 2014131852u, 93526371u })
		{
			Assert.NotNull(AgentMeta._AgentMetas_[GenericMeta].GetMethod(id));
		}
		Assert.Equal(typeof(GenericAgent), AgentMeta.GetAgentType("behaviac.GenericAgent"));
		Assert.Equal(typeof(Agent), AgentMeta.GetAgentType("behaviac.Agent"));

		Assert.True(loader.UnLoad());
		Assert.Null(AgentMeta.GetAgentType("behaviac.GenericAgent"));
		Assert.Null(AgentMeta.GetAgentType("behaviac.Agent"));
	}

	[Fact]
	public void MethodsByIdReachTheirDelegatesOrAnswerTheDefault()
	{
		GenericAgent agent = new GenericAgent();
		Assert.Equal(EBTStatus.BT_FAILURE, Run(agent, 3916380629u, "attack", "1"));
		Assert.Equal(string.Empty, Run(agent, 588912234u, "name", ""));

		string reached = null;
		// Neither "count" nor "gold" names a variable on the agent, so both arrive as literal
		// texts and the delegate builds count(gold).
		agent.AddGenericDelegateReturnsInt((funcName, paramStr) =>
		{
			reached = funcName + "(" + paramStr + ")";
			return 42;
		});
		Assert.Equal(42, Run(agent, 2151995735u, "count", "gold"));
		Assert.Equal("count(gold)", reached);

		agent.AddSetIntDelegate((name, value) => reached = name + "=" + value);
		// A void method gives a null ReturnValue; the setter delegate still receives hp and 7.
		Assert.Null(Run(agent, 2014131852u, "hp", "7"));
		Assert.Equal("hp=7", reached);
	}

	[Fact]
	public void ListHelpersAddFindCountRemoveAndClear()
	{
		GenericAgent agent = new GenericAgent();
		// The text "items" names this variable, so it reads the list itself, while "sword" names
		// none and stays a constant string.
		agent.SetVariable("items", new List<object>());
		Run(agent, 2521019022u, "items", "sword");
		Run(agent, 2521019022u, "items", "shield");
		Assert.Equal(2, Run(agent, 505785840u, "items"));
		Assert.Equal(true, Run(agent, 3483755530u, "items", "sword"));

		Run(agent, 502968959u, "items", "sword");
		Assert.Equal(false, Run(agent, 3483755530u, "items", "sword"));
		Assert.Equal(1, Run(agent, 505785840u, "items"));

		Run(agent, 2306090221u, "items");
		Assert.Equal(0, Run(agent, 505785840u, "items"));
	}
}
