/*
 * Checks bank loans and deposits in a new game, through the bank screens and through GameState's
 * loan and deposit methods. EndTurn returns the screen text seen after the wait.
 */
using Host;
using UnityEngine;
using Xunit;

public class BankTests
{
	static string EndTurn(Session game)
	{
		game.Do("click End turn");
		string screen = game.Do("wait 33");
		game.Do("click Close summary");
		return screen;
	}

	[Fact]
	public void ALoanTakenOnTheBankScreenIsChargedEachTurn()
	{
		Session game = Play.NewGame();
		game.Do("click administration building");
		Assert.Contains("UI Root/bankPanel/loan/label_loan: 0", game.Do("click Bank"));
		// Ten steps raise the loan to 2 000 000, which takes money to 3 000 000.
		for (int i = 0; i < 10; i++) game.Do("click Loan amount up");
		game.Do("click Loan rates");

		string screen = game.Do("click Take loan");
		Assert.Contains("UI Root/mainGUI/money: 3 000 000 $", screen);
		Assert.Contains("UI Root/bankPanel/loan/label_loan: 2000000", screen);
		Assert.Contains("button UI Root/bankPanel/loan offer/Take loan disabled", screen);
		Assert.Contains("Take loan is disabled", game.Do("click Take loan"));

		EndTurn(game);
		Assert.Contains("UI Root/bankPanel/loan/label_loan_months_left: 10", EndTurn(game));
		Assert.Equal(2 * 279301, GameState.instance.bankAccountBalance(13));
	}

	[Fact]
	public void AnInstalmentLoanPaysTheAnnuityAndASingleLoanIsRepaidWholeWhenItEnds()
	{
		Session game = Play.NewGame();
		GameState state = GameState.instance;
		state.takeLoan(1000, true, 2, false, 10);
		Assert.Equal(576, state.bankLoan.monthlyPayment);
		state.endLoan();

		state.takeLoan(1000, false, 1, false, 10);
		Assert.Equal(0, state.bankLoan.monthlyPayment);
		// A single loan pays nothing monthly and is repaid whole, 1000 plus 10% = 1100, after the
		// second turn end.
		Assert.Equal(1100, state.bankLoan.amountAtEnd);
		EndTurn(game);
		Assert.True(state.isLoaned());
		EndTurn(game);
		Assert.False(state.isLoaned());
		Assert.Equal(1100, state.bankAccountBalance(13));
	}

	[Fact]
	public void ADepositTakenBackEarlyPaysTheInterestShareOfTheTurnsPassed()
	{
		Session game = Play.NewGame();
		GameState state = GameState.instance;
		state.putDeposit(1000, 4, 5);
		Assert.Equal(1050, state.bankDeposit.amountAfterDeposit);
		EndTurn(game);
		EndTurn(game);

		int money = state.getMoney();
		state.endDeposit();
		// Half the 50 interest: 2 of 4 turns gives 50 × 2 / 4 = 25.
		Assert.Equal(money + 1000 + 50 * 2 / 4, state.getMoney());
		Assert.False(state.isDeposit());
	}
}
