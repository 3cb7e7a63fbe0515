/*
 * Holds one currency balance of a given type, loaded from a JSON integer. Credits always add. A
 * debit is applied only when the balance covers it and reports whether it happened.
 */
using UnityEngine;
using SimpleJSON;

public class DebitableItem {

    public enum DebitalbeItemType {
        COINS,
        GEMS,
        SCORE_BOOSTS,
        HEAD_STARTS
    }

    public DebitableItem(DebitalbeItemType type)
    {
        this.Type = type;
    }

    public int Balance { get; private set; }

    public DebitalbeItemType Type { get; private set; }

    public bool DebitAmmount (int ammount)
    {
        // With a balance of 50, debiting 80 returns false and leaves 50. Debiting 50 succeeds and
        // leaves 0.
        if (ammount <= Balance) {
            Balance -= ammount;
            return true;
        }
        return false;
    }

    public void CreditAmmount(int ammount)
    {
        Balance += ammount;
    }

    public void Init(JSONNode n)
    {
        Balance = n.AsInt;
    }
}
