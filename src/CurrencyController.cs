/*
 * Keeps one DebitableItem balance for each currency type and stores them all as one JSON string
 * under the CURRENCIES key in SecurePlayerPrefs. The constructor creates an item for every enum
 * value, then loads saved balances, setting IsFirstTimeUsed when nothing was stored. Changes
 * persist only when Save is called.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class CurrencyController {
	private const string CURRENCIES="CURRENCIES";

	public bool IsFirstTimeUsed { get; private set; }

	/**
	 * Currencies
	 **/
	private Dictionary<DebitableItem.DebitalbeItemType, DebitableItem> currencies = new Dictionary<DebitableItem.DebitalbeItemType, DebitableItem>();

	public CurrencyController() {

		DebitableItem.DebitalbeItemType[] allTypes = TrackingEngine.GetEnumValues<DebitableItem.DebitalbeItemType>();
		for (int i = 0; i < allTypes.Length; i++) {
			currencies.Add(allTypes[i], new DebitableItem(allTypes[i]));
		}
		Load();
	}

	public void Reset() {
		DebitableItem.DebitalbeItemType[] allTypes = TrackingEngine.GetEnumValues<DebitableItem.DebitalbeItemType>();
		for (int i = 0; i < allTypes.Length; i++) {
			// Replaces every item with a fresh one. Nothing is saved until Save runs.
			currencies[allTypes[i]] = new DebitableItem(allTypes[i]);
		}
	}

	public int Balance(DebitableItem.DebitalbeItemType type) {
		return currencies[type].Balance;
	}

	public bool DebitAmmount(DebitableItem.DebitalbeItemType type, int ammount = 1) {
		// Spending is reported to TrackingEngine only when the debit succeeds, and only for coins
		// and gems.
		bool retVal = currencies[type].DebitAmmount(ammount);
		if (retVal) {
			switch (type) {
			case DebitableItem.DebitalbeItemType.COINS:
				TrackingEngine.te.CoinsSpend (ammount);
				break;
			case DebitableItem.DebitalbeItemType.GEMS:
				TrackingEngine.te.GemsSpend (ammount);
				break;
			}
		}
		return retVal;
	}

	public void CreditAmmount(DebitableItem.DebitalbeItemType type, int ammount = 1) {
		currencies[type].CreditAmmount(ammount);
	}

	/* Save */
	private string ToJson() {
		StringBuilder sb = new StringBuilder();
		sb.Append("{");
		DebitableItem.DebitalbeItemType[] allTypes = TrackingEngine.GetEnumValues<DebitableItem.DebitalbeItemType>();
		for (int i = 0; i < allTypes.Length; i++) {
			// Writes each balance as a quoted string keyed by the enum name. For example, COINS 10
			// and GEMS 3 give {"COINS":"10","GEMS":"3"}.
			sb.Append("\"").Append(allTypes[i].ToString()).Append("\":\"").Append(currencies[allTypes[i]].Balance).Append("\"");
			if (i < allTypes.Length - 1) {
				sb.Append(",");
			}
		}
		sb.Append("}");
		return sb.ToString();
	}

	/* Load */
	private void Load() {
		string jsonVal = SecurePlayerPrefs.GetString(CURRENCIES);
		// An empty stored string means no save exists yet, so balances keep their new-item values.
		if (0 < jsonVal.Length) {
			FromJson(jsonVal);
			IsFirstTimeUsed = false;
		} else {
			IsFirstTimeUsed = true;
		}
	}

	private void FromJson(string json) {
		var jsonObj = SimpleJSON.JSON.Parse(json);
		DebitableItem.DebitalbeItemType[] allTypes = TrackingEngine.GetEnumValues<DebitableItem.DebitalbeItemType>();
		for (int i = 0; i < allTypes.Length; i++) {
			// Each item is initialised from the JSON node found under its enum name.
			currencies[allTypes[i]].Init(jsonObj[allTypes[i].ToString()]);
		}
	}

	public void Save() {
		SecurePlayerPrefs.SetString(CURRENCIES, ToJson());
	}
}
