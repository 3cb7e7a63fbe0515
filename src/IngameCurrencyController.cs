public class IngameCurrencyController {

    private CurrencyController cc;

    public IngameCurrencyController(CurrencyController cc)
    {
        this.cc = cc;
    }

    public int Coins {
        get;
        private set;
    }

    public int Gems {
        get;
        private set;
    }
	
	/// <summary>
	/// Resets the per-run counts only; gems already credited to the shared controller stay
	/// credited.
	/// </summary>
	public void NewGame () {
		Coins = 0;
		Gems = 0;
	}
	
	//Adds the given prize to the coin count.
	public void CollectCoins (int coins) {
		Coins += coins;
	}
	
	//Adds the given prize to the gem count.
	public void CollectGems (int gems = 1) {
		Gems += gems;
        cc.CreditAmmount(DebitableItem.DebitalbeItemType.GEMS, gems);
	}
}
