/*
 * Checks the manager's parameter store: typed getters over the stored text, default values,
 * ReinitParam, the static DictRedirectedParams override, and the GetLoaded* readers over a
 * caller's dictionary. Tests that set the override clear it in finally, because it is shared
 * static state.
 */
using System.Collections.Generic;
using Xunit;
using ZenmeMex.Preferences;

namespace ZenmeMex.Oracle.ConnectionPoolWrapper.Tests
{
	public class ParameterTests
	{
		[Fact]
		public void ValuesAreStoredReadAndReinitialized()
		{
			new TestWorld();
			TConnectionManager.SetParameterValue(TParaBase.ParameterKey.PlanTableName, "MY_PLAN");
			TConnectionManager.SetParameterValue(TParaBase.ParameterKey.ConnectionTimeout, "45");
			// Stored as lower-case "t", which GetBolParameterValue reads as true, unlike
			// GetLoadedBolParam further down.
			TConnectionManager.SetParameterValue(TParaBase.ParameterKey.AskToCreatePlanTable, "t");

			Assert.Equal("MY_PLAN", TConnectionManager.GetStrParameterValue(TParaBase.ParameterKey.PlanTableName));
			Assert.Equal(45, TConnectionManager.GetIntParameterValue(TParaBase.ParameterKey.ConnectionTimeout));
			Assert.True(TConnectionManager.GetBolParameterValue(TParaBase.ParameterKey.AskToCreatePlanTable));
			Dictionary<TParaBase.ParameterKey, string> values = TConnectionManager.GetMultipleParameterValues(
				new List<TParaBase.ParameterKey> { TParaBase.ParameterKey.ConnectionTimeout, TParaBase.ParameterKey.PlanTableName });
			Assert.Equal("45", values[TParaBase.ParameterKey.ConnectionTimeout]);
			Assert.Equal("MY_PLAN", values[TParaBase.ParameterKey.PlanTableName]);
			// The default getters return the built-in values whatever has been stored.
			Assert.Equal("PLAN_TABLE", TConnectionManager.GetStrParameterDefaultValue(TParaBase.ParameterKey.PlanTableName));
			Assert.Equal(30, TConnectionManager.GetIntParameterDefaultValue(TParaBase.ParameterKey.ConnectionTimeout));

			// ReinitParam drops every stored value back to its default, so the boolean reads false
			// again.
			TConnectionManager.ReinitParam();
			Assert.Equal("PLAN_TABLE", TConnectionManager.GetStrParameterValue(TParaBase.ParameterKey.PlanTableName));
			Assert.Equal(30, TConnectionManager.GetIntParameterValue(TParaBase.ParameterKey.ConnectionTimeout));
			Assert.False(TConnectionManager.GetBolParameterValue(TParaBase.ParameterKey.AskToCreatePlanTable));
		}

		[Fact]
		public void RedirectedParametersStayInTheDictionary()
		{
			new TestWorld();
			TConnectionManager.SetParameterValue(TParaBase.ParameterKey.AskToCreatePlanTable, "T");
			// While DictRedirectedParams is set, writes go to it and its entries win on reads.
			// Keys it lacks, such as the boolean stored before, are still read from the stored
			// values.
			TConnectionManager.DictRedirectedParams = new Dictionary<TParaBase.ParameterKey, string> { { TParaBase.ParameterKey.ConnectionTimeout, "60" } };
			try
			{
				TConnectionManager.SetParameterValue(TParaBase.ParameterKey.PlanTableName, "REDIRECTED");

				Assert.Equal("REDIRECTED", TConnectionManager.GetStrParameterValue(TParaBase.ParameterKey.PlanTableName));
				Assert.Equal(60, TConnectionManager.GetIntParameterValue(TParaBase.ParameterKey.ConnectionTimeout));
				Assert.True(TConnectionManager.GetBolParameterValue(TParaBase.ParameterKey.AskToCreatePlanTable));
				Dictionary<TParaBase.ParameterKey, string> values = TConnectionManager.GetMultipleParameterValues(new List<TParaBase.ParameterKey>
				{
					TParaBase.ParameterKey.PlanTableName, TParaBase.ParameterKey.AskToCreatePlanTable, TParaBase.ParameterKey.ConnectionTimeout
				});
				Assert.Equal(new[] { "REDIRECTED", "T", "60" }, new[] { values[TParaBase.ParameterKey.PlanTableName], values[TParaBase.ParameterKey.AskToCreatePlanTable], values[TParaBase.ParameterKey.ConnectionTimeout] });
			}
			finally
			{
				TConnectionManager.DictRedirectedParams = null;
			}
			// With the override cleared, the plan table name reads its default again, so the
			// redirected write never reached the stored values.
			Assert.Equal("PLAN_TABLE", TConnectionManager.GetStrParameterValue(TParaBase.ParameterKey.PlanTableName));
		}

		[Fact]
		public void LoadedValuesAreReadFromTheGivenDictionary()
		{
			Dictionary<TParaBase.ParameterKey, string> loaded = new Dictionary<TParaBase.ParameterKey, string>
			{
				{ TParaBase.ParameterKey.PlanTableName, "LOADED" },
				{ TParaBase.ParameterKey.ConnectionTimeout, "soon" },
				{ TParaBase.ParameterKey.AskToCreatePlanTable, "t" },
			};
			Assert.Equal("LOADED", TConnectionManager.GetLoadedStrParam(loaded, TParaBase.ParameterKey.PlanTableName));
			// The text "soon" is not a number and reads as 0, and lower-case "t" reads as false;
			// only "T" reads as true.
			Assert.Equal(0, TConnectionManager.GetLoadedIntParam(loaded, TParaBase.ParameterKey.ConnectionTimeout));
			Assert.False(TConnectionManager.GetLoadedBolParam(loaded, TParaBase.ParameterKey.AskToCreatePlanTable));
			loaded[TParaBase.ParameterKey.AskToCreatePlanTable] = "T";
			Assert.True(TConnectionManager.GetLoadedBolParam(loaded, TParaBase.ParameterKey.AskToCreatePlanTable));
			loaded.Clear();
			// A missing key gives null rather than an exception.
			Assert.Null(TConnectionManager.GetLoadedStrParam(loaded, TParaBase.ParameterKey.PlanTableName));
		}
	}
}
