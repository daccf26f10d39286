using System;
using System.Collections.Generic;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Shop group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Shop()
		{
			return new List<Action>();
		}
	}
}
