using System.Linq;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The bank: the loan taken and the offer, the deposit put and the offer.</summary>
		static partial void BankScreen()
		{
			GameObject bank = panels["bankPanel"];
			var bankManager = bank.AddComponent<NGUIBank_Manager>();
			UILabel money = Label("label_money", bank);

			GameObject loan = Sprite("loan", bank).gameObject;
			UILabel loanAmount = Label("label_loan", loan);
			UILabel loanRate = Label("label_loan_rate", loan);
			UILabel loanMonthsLeft = Label("label_loan_months_left", loan);

			GameObject loanOffer = Sprite("loan offer", bank).gameObject;
			UILabel amountLoan = Label("label_amount", loanOffer);
			UILabel monthsLoan = Label("label_months", loanOffer);
			UILabel rateLoan = Label("label_rate", loanOffer);
			Button("Loan amount up", loanOffer, Call(bankManager, "OnAmountLoanUp"));
			Button("Loan amount down", loanOffer, Call(bankManager, "OnAmountLoanDown"));
			Button("Loan months up", loanOffer, Call(bankManager, "OnMonthUpLoan"));
			Button("Loan months down", loanOffer, Call(bankManager, "OnMonthDownLoan"));
			Button("Loan rates", loanOffer, Call(bankManager, "OnToggleRates"));
			Button("Revolving loan", loanOffer, Call(bankManager, "OnToggleRevolving"));
			UIButton takeLoan = Button("Take loan", loanOffer, Call(bankManager, "OnTakeLoan"));

			GameObject deposit = Sprite("deposit", bank).gameObject;
			UILabel depositAmount = Label("label_deposit", deposit);
			UILabel depositAtEnd = Label("label_deposit_at_end", deposit);
			UILabel depositMonthsLeft = Label("label_deposit_months_left", deposit);
			UIButton takeBack = Button("Take deposit back", deposit, Call(bankManager, "OnGetBackDeposit"));

			GameObject depositOffer = Sprite("deposit offer", bank).gameObject;
			UILabel rateDeposit = Label("label_rate", depositOffer);
			UILabel monthsDeposit = Label("label_months", depositOffer);
			UILabel amountDeposit = Label("label_amount", depositOffer);
			UILabel atEndDeposit = Label("label_at_end", depositOffer);
			Button("Deposit amount up", depositOffer, Call(bankManager, "OnAmountDepositUp"));
			Button("Deposit amount down", depositOffer, Call(bankManager, "OnAmountDepositDown"));
			Button("Deposit months up", depositOffer, Call(bankManager, "OnMonthUpDeposit"));
			Button("Deposit months down", depositOffer, Call(bankManager, "OnMonthDownDeposit"));
			UIButton putDeposit = Button("Put deposit", depositOffer, Call(bankManager, "OnDeposit"));

			Set(bankManager,
				"label", new[] { money, loanAmount, loanRate, amountLoan, monthsLoan, rateLoan, depositAmount, depositAtEnd,
					depositMonthsLeft, rateDeposit, monthsDeposit, amountDeposit, atEndDeposit, loanMonthsLeft },
				"part", new[] { loan, loanOffer, deposit, depositOffer }.Select(p => p.GetComponent<UISprite>()).ToArray(),
				"button", new[] { takeLoan, putDeposit, takeBack });
		}
	}
}
