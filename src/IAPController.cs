using UnityEngine;

/// <summary>
/// The gem and coin balances, kept by the Controller's CurrencyController. Nothing is bought here.
/// </summary>
public class IAPController : MonoBehaviour {

	private CurrencyController GetCurrencyController() {
		return Controller.c.GetCurrencyController();
	}

	public bool IsInitialized() {
		return null != Controller.c && null != Controller.c.GetCurrencyController();
	}

	public int GetGems() {
		return GetCurrencyController().Balance(DebitableItem.DebitalbeItemType.GEMS);
	}

	public int GetCoins() {
		return GetCurrencyController().Balance(DebitableItem.DebitalbeItemType.COINS);
	}

	public void AddGems(int ammount) {
		GetCurrencyController().CreditAmmount(DebitableItem.DebitalbeItemType.GEMS, ammount);
	}

	public void AddCoins(int ammount) {
		GetCurrencyController().CreditAmmount(DebitableItem.DebitalbeItemType.COINS, ammount);
	}

	/// <summary>
	/// Refuses, and returns false, when the balance is too low.
	/// </summary>
	public bool SpendGems(int ammount) {
		return GetCurrencyController().DebitAmmount(DebitableItem.DebitalbeItemType.GEMS, ammount);
	}

	public bool SpendCoins(int ammount) {
		return GetCurrencyController().DebitAmmount(DebitableItem.DebitalbeItemType.COINS, ammount);
	}

	public void Save() {
		GetCurrencyController().Save();
		PlayerPrefs.Save();
	}
}
