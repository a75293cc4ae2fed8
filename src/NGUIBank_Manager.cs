/*
 * Lets the player set up a loan or a deposit with step buttons and then commits it to GameState.
 * OnEnable copies the money, loan and deposit figures from GameState into the labels, and it dims
 * or enables each section depending on whether that product is active. The step handlers change
 * only local fields and their labels. The commit handlers pass those fields to GameState and then
 * call OnEnable again, so the panel shows the new state.
 */
using UnityEngine;
using System;

public class NGUIBank_Manager : MonoBehaviour {

    /// <summary>
    /// OnToggleRates and OnToggleRevolving flip these, and only OnTakeLoan reads them.
    /// </summary>
    bool revolving = false;
    bool rates = false;

    [SerializeField]
    UILabel[] label = new UILabel[8];
    [SerializeField]
    UIWidget[] part = new UIWidget[4];
    [SerializeField]
    UIButton[] button = new UIButton[3];

    /// <summary>
    /// These hold the pending loan and deposit choices. OnEnable displays them but never resets
    /// them, so they keep their values each time the panel is reopened.
    /// </summary>
    int monthsLoan = 12;
    int monthsDeposit = 12;
    int amountLoan = 1000000;
    int amountDeposit = 1000000;

    /// <summary>
    /// The commit handlers also call this directly after changing GameState, so it must work when
    /// it runs while the panel is already enabled.
    /// </summary>
    void OnEnable () {
		label[0].text = GameState.instance.getMoney().ToString();
        //loan
		label[1].text = GameState.instance.bankLoan.amount.ToString();
		label[2].text = GameState.instance.bankLoan.interestRate.ToString();
		label[3].text = amountLoan.ToString();
		label[4].text = monthsLoan.ToString();
        // OnTakeLoan reads this text back with Int32.Parse, so it must stay an integer string, and
        // OnDeposit reads label 9 the same way.
        label[5].text = "9";
		//deposit
		label[6].text = GameState.instance.bankDeposit.amount.ToString();
		label[7].text = GameState.instance.bankDeposit.amountAfterDeposit.ToString();
		// Months left on the deposit, shown as 0 rather than negative once the end turn has passed.
		label[8].text = Mathf.Max(0, GameState.instance.bankDeposit.endLoan - GameState.instance.TurnCount()).ToString();
		label[9].text = "9";
		label[10].text = monthsDeposit.ToString();
		label[11].text = amountDeposit.ToString();
		// The payout is the pending deposit plus 0.09 of it, rounded, so 1000000 shows 1090000.
		label[12].text = Mathf.RoundToInt((amountDeposit + (0.09f * amountDeposit))).ToString();
		// This clamps the loan's turns left to 0 like the deposit count above; for example,
		// endLoan 20 at turn 25 shows 0.
		if(GameState.instance.bankLoan.endLoan - GameState.instance.TurnCount() >= 0){
			label[13].text = (GameState.instance.bankLoan.endLoan - GameState.instance.TurnCount()).ToString();
		}else{
			label[13].text = "0";
		}
		// Each pair of widgets is drawn as opposites: one is at full alpha and the other is dimmed
		// to 0.2, and they swap with the state.
		if (GameState.instance.isLoaned() == true) {
			part [0].alpha = 1f;
			part [1].alpha = 0.2f;
			button [0].isEnabled = false;
		}else{
			part [0].alpha = 0.2f;
			part[1].alpha = 1f;
			button [0].isEnabled = true;
		}
		if (GameState.instance.isDeposit() == true) {
			part [2].alpha = 1f;
			part [3].alpha = 0.2f;
			button [1].isEnabled = false;
			button[2].isEnabled = true;
		}else{
			part [2].alpha = 0.2f;
			part [3].alpha = 1f;
			button [1].isEnabled = true;
			button[2].isEnabled = false;
		}
    }

    public void OnToggleRates ()
    {
        this.rates = !this.rates;
    }

    public void OnToggleRevolving ()
    {
        this.revolving = !this.revolving;
    }

    //LOAN
    public void OnMonthUpLoan ()
    {
        this.monthsLoan += 1;
        this.label[4].text = this.monthsLoan.ToString();
    }

    public void OnMonthDownLoan ()
    {
        // Month counts stop at 0 going down, but they have no upper limit going up.
        if (this.monthsLoan > 0) {
            this.monthsLoan -= 1;
        }
        this.label[4].text = this.monthsLoan.ToString();
    }
    //Deposit
    public void OnMonthUpDeposit()
    {
        this.monthsDeposit += 1;
        this.label[10].text = this.monthsDeposit.ToString();
    }
    
    public void OnMonthDownDeposit()
    {
        if (this.monthsDeposit > 0) {
            this.monthsDeposit -= 1;
        }
        this.label[10].text = this.monthsDeposit.ToString();
    }

    public void OnAmountLoanUp ()
    {
        // Amounts under 100000 step by 10000 and all others step by 100000, so 90000 becomes
        // 100000 and then 200000.
        if (this.amountLoan < 100000) {
            this.amountLoan += 10000;
        } else if (this.amountLoan >= 100000) {
            this.amountLoan += 100000;
        } else if (this.amountLoan > 1000000) {
            this.amountLoan += 500000;
        } else if (this.amountLoan > 10000000) {
            this.amountLoan += 1000000;
        } else {
            this.amountLoan += 5000000;
        }
        // If the int addition wraps past Int32.MaxValue to a negative value, this sets it back to
        // 0.
        if (this.amountLoan < 0) {
            this.amountLoan = 0;
        }
        this.label[3].text = this.amountLoan.ToString();
    }

    public void OnAmountLoanDown ()
    {
        // Only amounts above 10000 move, so 10000 stays where it is. From 200000 the steps go to
        // 100000 and then to 0.
        if (this.amountLoan > 10000) {
            if (this.amountLoan < 100000) {
                this.amountLoan -= 10000;
            } else if (this.amountLoan >= 100000) {
                this.amountLoan -= 100000;
            }  else if (this.amountLoan > 1000000) {
                this.amountLoan -= 500000;
            } else if (this.amountLoan > 10000000) {
                this.amountLoan -= 1000000;
            } else {
                this.amountLoan -= 5000000;
            }
        }
        if (this.amountLoan < 0) {
            this.amountLoan = 0;
        }
        this.label[3].text = this.amountLoan.ToString();
    }

    public void OnAmountDepositUp()
    {
        if (this.amountDeposit < 100000) {
            this.amountDeposit += 10000;
        } else if (this.amountDeposit >= 100000) {
            this.amountDeposit += 100000;
        }else if (this.amountDeposit > 1000000) {
            this.amountDeposit += 500000;
        } else if (this.amountDeposit > 10000000) {
            this.amountDeposit += 1000000;
        } else {
            this.amountDeposit += 5000000;
        }
        if (this.amountDeposit < 0) {
            this.amountDeposit = 0;
        }
        this.label[11].text = this.amountDeposit.ToString();
        this.label[12].text = ((Mathf.RoundToInt((this.amountDeposit + (0.09f * this.amountDeposit))))).ToString();
    }
    
    public void OnAmountDepositDown()
    {
        if (this.amountDeposit > 10000) {
            if (this.amountDeposit < 100000) {
                this.amountDeposit -= 10000;
            } else if (this.amountDeposit >= 100000) {
                this.amountDeposit -= 100000;
            } else if (this.amountDeposit > 1000000) {
                this.amountDeposit -= 500000;
            } else if (this.amountDeposit > 10000000) {
                this.amountDeposit -= 1000000;
            } else {
                this.amountDeposit -= 5000000;
            }
        }
        if (this.amountDeposit < 0) {
            this.amountDeposit = 0;
        }
        this.label[11].text = this.amountDeposit.ToString();
        this.label[12].text = ((Mathf.RoundToInt((this.amountDeposit + (0.09f * this.amountDeposit))))).ToString();
    }

    public void OnDeposit()
    {
        // Int32.Parse throws if label 9 holds anything other than an integer. OnEnable then
        // redraws the panel from the updated GameState.
        GameState.instance.putDeposit(this.amountDeposit, this.monthsDeposit, Int32.Parse(this.label[9].text));
		OnEnable ();
    }
    
    public void OnGetBackDeposit()
    {
        GameState.instance.endDeposit();
		OnEnable ();
    }
    
    public void OnTakeLoan()
    {
        GameState.instance.takeLoan(this.amountLoan, this.rates, this.monthsLoan, this.revolving, Int32.Parse(this.label[5].text));
		OnEnable ();
    }


}
