using System;
using System.Collections.Generic;

namespace Game.Tests
{
	static partial class Popups
	{
		/// <summary>The Team group's popups, each opened as the game's own button or reply opens it.</summary>
		public static List<Action> Team()
		{
			return new List<Action>();
		}
	}
}
