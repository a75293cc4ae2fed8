/*
 * Checks that moneyToString groups digits in threes, keeps the sign and ends with $, and that
 * moneyToInt reads that text back.
 */
using UnityEngine;
using Xunit;

public class GameStateTests
{
	[Fact]
	public void MoneyIsWrittenInGroupsOfThreeAndReadBack()
	{
		Engine.Reset();
		GameState state = new GameObject().AddComponent<GameState>();

		Assert.Equal("1 234 567 $", state.moneyToString(1234567));
		Assert.Equal(1234567, state.moneyToInt("1 234 567 $"));
		Assert.Equal("-1 234 567 $", state.moneyToString(-1234567));
		Assert.Equal(-123456, state.moneyToInt(state.moneyToString(-123456)));
	}
}
