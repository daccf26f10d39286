using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestCollectionOrderer("Game.Tests.Order", "Game.Tests")]
[assembly: TestCaseOrderer("Game.Tests.Order", "Game.Tests")]

namespace Game.Tests
{
	/// <summary>
	/// The order the suite runs its classes and their tests in: xunit's own, unless GAME_TESTS_SEED (a number) shuffles
	/// both by that seed, or GAME_TESTS_ORDER (class and test names, comma-separated) puts those first in that order,
	/// so that a fault that shows in one order can be run again in it.
	/// </summary>
	public class Order : ITestCollectionOrderer, ITestCaseOrderer
	{
		static int Seed
		{
			get { int n; return int.TryParse(Environment.GetEnvironmentVariable("GAME_TESTS_SEED"), out n) ? n : 0; }
		}

		static List<string> Names
		{
			get
			{
				string order = Environment.GetEnvironmentVariable("GAME_TESTS_ORDER");
				return string.IsNullOrEmpty(order) ? null : order.Split(',').ToList();
			}
		}

		static int Place(List<string> names, string name)
		{
			int n = names.IndexOf(name);
			return n < 0 ? names.Count : n;
		}

		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
		{
			List<ITestCollection> list = testCollections.OrderBy(c => c.DisplayName, StringComparer.Ordinal).ToList();
			if (Names != null)
				return list.OrderBy(c => Place(Names, c.DisplayName.Substring(c.DisplayName.LastIndexOf('.') + 1))).ToList();
			if (Seed == 0)
				return new DefaultTestCollectionOrderer().OrderTestCollections(testCollections);
			Random random = new Random(Seed);
			return list.OrderBy(c => random.Next()).ToList();
		}

		public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
		{
			List<TTestCase> list = testCases.OrderBy(c => c.UniqueID, StringComparer.Ordinal).ToList();
			if (Names != null)
				return list.OrderBy(c => Place(Names, c.TestMethod.Method.Name)).ToList();
			if (Seed == 0)
				return new DefaultTestCaseOrderer(null).OrderTestCases(testCases);
			Random random = new Random(Seed + list.Count);
			return list.OrderBy(c => random.Next()).ToList();
		}
	}
}
