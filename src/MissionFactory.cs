/*
 * Maps an integer index to a fixed mission definition. MissionController asks for set number times
 * three plus slot, so each block of three consecutive cases forms one set: cases 0 to 2 are set 0,
 * cases 3 to 5 are set 1, and so on up to set 39 at cases 117 to 119. Negative indices become 0.
 * Indices above 119 are folded back into 60 to 119, so after the table runs out, sets 20 to 39
 * repeat in a loop. Beat-the-highscore entries are built on demand from the current high score,
 * while every other entry has a fixed type, run mode and target.
 */
using UnityEngine;

public class MissionFactory
{
    TrackingEngine te;

    public MissionFactory()
    {

    }

    /// <summary>
    /// Returns a new Mission on every call. Nothing is cached, so calling again for the same index
    /// produces an independent mission with zero progress.
    /// </summary>
    public Mission CreateMission(int i)
    {
        // Negative input is logged and treated as index 0, which yields the first mission of set
        // 0.
        if (i < 0)
        {
            Debug.Log("'i' SHOULDN'T BE SMALLER THAN 0!!!");
            i = 0;
        }
        else if (i > 119)
        {
            // Folding formula: ((i - 60) % 60) + 60 always lands in 60 to 119 for i above 119.
            // Examples: 120 gives 60, 150 gives 90, 179 gives 119, and 180 gives 60 again. Set 40
            // asks for 120 to 122 and receives cases 60 to 62, the same missions as set 20.
            int newI = (((i - 60) % 60) + 60);
            Debug.Log("i: " + i + " is too big, so transform it to: " + newI);
            i = newI;
        }

        switch (i)
        {
            // Set 0. All three are period missions, so progress adds up across runs and survives
            // GameOver.
            case 0: return new Mission(TrackingEngine.TItems.COINS, false, 30);
            case 1: return new Mission(TrackingEngine.TItems.SCORE, false, 200);
            case 2: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 2);
            case 3: return new Mission(TrackingEngine.TItems.GEMS, false, 3);
            case 4: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 3);
            case 5: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 3);
            case 6: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 1);
            // The first one-run entry. Its progress is reset by GameOver and saved as 0 until it
            // is complete.
            case 7: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, true, 2);
            case 8: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, false, 3);
            // The target is taken from the high score at the moment the set is built, not at the
            // moment the mission is completed.
            case 9: return CreateBeatTheHighScoreMisson();
            // Spend, play and continue-many entries all use isInOneRun false. Mission has no
            // one-run template for spend or play, so switching one of these to true would make its
            // text formatting fail.
            case 10: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 10);
            case 11: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 3);
            case 12: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 200);
            case 13: return new Mission(TrackingEngine.TItems.SCORE, true, 200);
            case 14: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, true, 2);
            case 15: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 15);
            // A HIGHSCORE period mission with a fixed target of 2. Mission shows the same fixed
            // beat-the-highscore text for it as for the created ones, so the 2 is never displayed.
            case 16: return new Mission(TrackingEngine.TItems.HIGHSCORE, false, 2);
            case 17: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, true, 4);
            case 18: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, true, 3);
            case 19: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 2);
            case 20: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, true, 3);
            case 21: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, false, 10);
            // One-run coin target. Collecting 70 across several runs does not count, because
            // LastGame is read instead of LastPeriod.
            case 22: return new Mission(TrackingEngine.TItems.COINS, true, 70);
            case 23: return new Mission(TrackingEngine.TItems.GEMS, true, 3);
            case 24: return new Mission(TrackingEngine.TItems.DAILY_LETTER, true, 4);
            case 25: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, true, 6);
            case 26: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 1000);
            case 27: return CreateBeatTheHighScoreMisson();
            case 28: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, false, 10);
            case 29: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, true, 4);
            case 30: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 5);
            case 31: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, true, 5);
            case 32: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 4);
            case 33: return new Mission(TrackingEngine.TItems.GEMS, false, 25);
            case 34: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 30);
            case 35: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, true, 5);
            case 36: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 5000);
            case 37: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 10);
            case 38: return CreateBeatTheHighScoreMisson();
            case 39: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 20);
            case 40: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 50);
            case 41: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, false, 20);
            case 42: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, true, 4);
            case 43: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, false, 15);
            case 44: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 5);
            case 45: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 10000);
            case 46: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 30);
            case 47: return new Mission(TrackingEngine.TItems.GEMS, true, 5);
            case 48: return new Mission(TrackingEngine.TItems.COINS, false, 5000);
            case 49: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, false, 25);
            // A period score target. Progress comes from the tracker's period total and is capped
            // at 300000 in Mission.Update.
            case 50: return new Mission(TrackingEngine.TItems.SCORE, false, 300000);
            case 51: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, true, 12);
            case 52: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 25);
            case 53: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 7);
            case 54: return new Mission(TrackingEngine.TItems.DAILY_LETTER, true, 4);
            case 55: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, true, 5);
            case 56: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 30);
            case 57: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 10000);
            case 58: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 15);
            case 59: return CreateBeatTheHighScoreMisson();
            // First case of the repeating range. Every folded index above 119 maps into cases 60
            // to 119, so edits from here down also change every set from 40 onward.
            case 60: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 7);
            case 61: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, true, 5);
            case 62: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 50);
            case 63: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 35);
            case 64: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, true, 5);
            case 65: return new Mission(TrackingEngine.TItems.SCORE, false, 150000);
            case 66: return new Mission(TrackingEngine.TItems.GEMS, true, 5);
            case 67: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 5);
            case 68: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 50);
            case 69: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, true, 5);
            case 70: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, true, 5);
            case 71: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, true, 5);
            case 72: return new Mission(TrackingEngine.TItems.COINS, true, 350);
            case 73: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 20);
            case 74: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, false, 25);
            // One-run score target. It must be reached within a single game, and GameOver clears
            // partial progress.
            case 75: return new Mission(TrackingEngine.TItems.SCORE, true, 15000);
            case 76: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, false, 15);
            case 77: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 10);
            case 78: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 35);
            case 79: return new Mission(TrackingEngine.TItems.GEMS, false, 30);
            case 80: return new Mission(TrackingEngine.TItems.COINS, false, 5000);
            case 81: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 30);
            case 82: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 50000);
            case 83: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 5);
            case 84: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, true, 7);
            case 85: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, false, 20);
            case 86: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 5);
            case 87: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 35);
            case 88: return new Mission(TrackingEngine.TItems.COINS, false, 8000);
            case 89: return new Mission(TrackingEngine.TItems.DAILY_LETTER, true, 4);
            case 90: return new Mission(TrackingEngine.TItems.GEMS, false, 30);
            // Beat-the-highscore slots sit at cases 9, 27, 38, 59, 91, 107 and 119. Those in the
            // repeating range recur every 20 sets.
            case 91: return CreateBeatTheHighScoreMisson();
            case 92: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, false, 20);
            case 93: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, true, 15);
            case 94: return new Mission(TrackingEngine.TItems.SCORE, false, 100000);
            case 95: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 3);
            case 96: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 15);
            case 97: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, false, 25);
            case 98: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, false, 25);
            case 99: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 30);
            case 100: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 25);
            case 101: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 250000);
            case 102: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, true, 5);
            case 103: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, false, 25);
            case 104: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 5);
            case 105: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 5);
            case 106: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 35);
            case 107: return CreateBeatTheHighScoreMisson();
            // Larger one-run coin target than case 22. Targets in later sets are generally bigger
            // than in early ones, but they do not rise in strict order.
            case 108: return new Mission(TrackingEngine.TItems.COINS, true, 450);
            case 109: return new Mission(TrackingEngine.TItems.COINS, false, 10000);
            case 110: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, true, 9);
            case 111: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 30);
            case 112: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 50);
            case 113: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 25);
            case 114: return new Mission(TrackingEngine.TItems.GEMS, true, 7);
            case 115: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, true, 5);
            case 116: return new Mission(TrackingEngine.TItems.SCORE, true, 50000);
            case 117: return new Mission(TrackingEngine.TItems.GEMS, false, 100);
            case 118: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, true, 5);
            // Last case. Set 39 ends here, and so does every later set whose folded indices reach
            // 117 to 119.
            case 119: return CreateBeatTheHighScoreMisson();
            // Fallback for an index with no case: it logs the index and returns a one-run score
            // mission with a target of 1000000.
            default: Debug.Log("ERROR!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! NO MISSION FOR i: " + i);
                return new Mission(TrackingEngine.TItems.SCORE, true, 1000000);

        }
    }

    /// <summary>
    /// A separate table of 28 small-target missions for indices 0 to 27. Unlike CreateMission, it
    /// does not fold the range, so every other index falls to the same fallback mission.
    /// </summary>
    private Mission GenerateTestMission(int i)
    {
        switch (i)
        {
            case 0: return new Mission(TrackingEngine.TItems.COINS, true, 100);
            case 1: return new Mission(TrackingEngine.TItems.COINS, false, 20);
            case 2: return new Mission(TrackingEngine.TItems.SCORE, false, 50);
            case 3: return new Mission(TrackingEngine.TItems.SCORE, true, 20);
            case 4: return new Mission(TrackingEngine.TItems.GEMS, false, 5);
            case 5: return new Mission(TrackingEngine.TItems.GEMS, true, 2);
            case 6: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, false, 5);
            case 7: return new Mission(TrackingEngine.TItems.COLLECT_POWER_UP, true, 3);
            case 8: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, false, 4);
            case 9: return new Mission(TrackingEngine.TItems.COLLECT_SHIELD, true, 2);
            case 10: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, false, 4);
            case 11: return new Mission(TrackingEngine.TItems.COLLECT_WINGS, true, 2);
            case 12: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, false, 4);
            case 13: return new Mission(TrackingEngine.TItems.COLLECT_SCORE_DOUBLER, true, 2);
            case 14: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, false, 4);
            case 15: return new Mission(TrackingEngine.TItems.COLLECT_SNAIL, true, 2);
            case 16: return new Mission(TrackingEngine.TItems.DAILY_LETTER, false, 4);
            case 17: return new Mission(TrackingEngine.TItems.DAILY_LETTER, true, 2);
            case 18: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE, false, 2);
            case 19: return new Mission(TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW, false, 2);
            // Test indices 20 and 25 also read the current high score through
            // CreateBeatTheHighScoreMisson.
            case 20: return CreateBeatTheHighScoreMisson();
            case 21: return new Mission(TrackingEngine.TItems.NEW_SP_GAME, false, 2);
            case 22: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 1);
            case 23: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, false, 2);
            case 24: return new Mission(TrackingEngine.TItems.CONTINUE_GAME, true, 2);
            case 25: return CreateBeatTheHighScoreMisson();
            case 26: return new Mission(TrackingEngine.TItems.SPEND_COINS, false, 100);
            case 27: return new Mission(TrackingEngine.TItems.SPEND_GEMS, false, 10);
            default: Debug.Log("ERROR!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! NO MISSION FOR i: " + i);
                return new Mission(TrackingEngine.TItems.SCORE, true, 1000000);
        }
    }

    private Mission CreateBeatTheHighScoreMisson()
    {
        int hs = GameStats.GetGameStats(false).Highscore;
        Debug.Log("HS: " + hs);
        // The target is one above the stored high score, for example 4500 gives 4501, and a high
        // score of 0 gives 1. The mission is one-run, so partial progress is cleared at game over.
        // The target is saved in the mission JSON, so a reloaded mission keeps the value from when
        // it was built even after the high score changes.
        return new Mission(TrackingEngine.TItems.HIGHSCORE, true, hs + 1);
    }
}
