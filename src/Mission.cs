/*
 * Models one goal: an item type from TrackingEngine, a target amount, and whether the target must
 * be reached within a single run or across the current period. Update pulls the tracked count from
 * TrackingEngine.te, clamps it to the target, and sets IsComplete at most once. GameOver wipes
 * unfinished one-run progress. ToJson and FromJson store the mission as a flat JSON object of
 * string values under short keys, and both drop unfinished one-run progress. GetI18NText builds
 * the display line from Texts templates chosen by type and run mode.
 */
using System;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class Mission
{
    /// <summary>
    /// These keys are written by ToJson and read back by FromJson, and MissionController nests them
    /// in its saved data. Renaming any key makes missions that are already saved load with default
    /// values.
    /// </summary>
    private const string TYPE = "T";
    private const string IS_IN_ONE_RUN = "IOR";
    private const string AMMOUNT = "A";
    private const string PROGRESS = "P";
    private const string IS_COMPLETE = "IC";

    /// <summary>
    /// Thrown by GetMissionText for any type without a text case. The message is the enum name.
    /// </summary>
    public class NotSupportedTypeException : Exception
    {
        public NotSupportedTypeException(TrackingEngine.TItems type)
            : base(type.ToString())
        {
        }
    }

    /// <summary>
    /// Progress and IsComplete keep their defaults (0 and false) until Update, Complete or FromJson
    /// changes them.
    /// </summary>
    public Mission(TrackingEngine.TItems type, bool isInOneRun, int ammount)
    {
        this.Type = type;
        this.IsInOneRun = isInOneRun;
        this.Ammount = ammount;
    }

    /// <summary>
    /// Expects a node in the shape ToJson writes. All state, including Progress and IsComplete, is
    /// taken from it.
    /// </summary>
    public Mission(JSONNode n)
    {
        FromJson(n);
    }

    public TrackingEngine.TItems Type
    {
        get;
        private set;
    }

    public bool IsInOneRun
    {
        get;
        private set;
    }

    public int Ammount
    {
        get;
        private set;
    }

    public int Progress
    {
        get;
        private set;
    }

    public bool IsComplete
    {
        get;
        private set;
    }

    /// <summary>
    /// Every value is written as a JSON string, booleans and numbers included, and FromJson
    /// converts them back with AsBool and AsInt. Example: COINS, not one-run, amount 30, progress
    /// 12 gives {"T":"COINS","IOR":"false","A":"30","IC":"false","P":"12"}. The type is stored by
    /// its enum name.
    /// </summary>
    public string ToJson()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("{\"").Append(TYPE).Append("\":\"").Append(Type).Append("\",\"");
        sb.Append(IS_IN_ONE_RUN).Append("\":\"").Append(IsInOneRun.ToString().ToLowerInvariant()).Append("\",\"");
        sb.Append(AMMOUNT).Append("\":\"").Append(Ammount).Append("\",\"");
        sb.Append(IS_COMPLETE).Append("\":\"").Append(IsComplete.ToString().ToLowerInvariant()).Append("\",\"");
        // An unfinished one-run mission is saved with progress 0, so a reload never resumes a run
        // that was in progress. FromJson applies the same rule when reading.
        if (IsInOneRun && !IsComplete)
        {
            sb.Append(PROGRESS).Append("\":\"").Append(0).Append("\"}");
        }
        else
        {
            sb.Append(PROGRESS).Append("\":\"").Append(Progress).Append("\"}");
        }
        return sb.ToString();
    }

    public void FromJson(JSONNode n)
    {
        // Reads back the enum name that ToJson wrote through the type's ToString.
        Type = TrackingEngine.FromString<TrackingEngine.TItems>(n[TYPE].Value);
        IsInOneRun = n[IS_IN_ONE_RUN].AsBool;
        Ammount = n[AMMOUNT].AsInt;
        IsComplete = n[IS_COMPLETE].AsBool;
        // Mirrors ToJson: stored progress is kept only for finished missions or period missions.
        if (IsComplete || !IsInOneRun)
        {
            Progress = (n[PROGRESS].AsInt);
        }
        else
        {
            Progress = 0;
        }
    }

    /// <summary>
    /// Returns true only on the call that completes the mission. After that IsComplete is set, so
    /// later calls do nothing and return false, and progress stays frozen. One-run missions read
    /// the tracked item's LastGame and period missions read LastPeriod. Example: target 30 and
    /// LastPeriod 42 gives Progress 30, the mission completes and the call returns true.
    /// </summary>
    public bool Update()
    {
        if (!IsComplete)
        {
            TrackItem t = TrackingEngine.te.GetTrackedItem(Type);
            // Mathf.Min keeps Progress at or below Ammount, so the equality test below works even
            // when the tracked count overshoots the target.
            Progress = Mathf.Min(IsInOneRun ? t.LastGame : t.LastPeriod, Ammount);
            if (Progress == Ammount)
            {
                IsComplete = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks the mission done without consulting the tracker. From then on Update skips it and
    /// GetI18NText leaves out the remaining count.
    /// </summary>
    public void Complete()
    {
        this.IsComplete = true;
        this.Progress = this.Ammount;
    }

    /// <summary>
    /// Called at the end of a run. Period missions and completed missions keep their progress.
    /// </summary>
    public void GameOver()
    {
        if (!IsComplete && IsInOneRun)
        {
            Progress = 0;
        }
    }

    /// <summary>
    /// Incomplete missions get ". " plus the remaining count appended. Example: target 30 and
    /// progress 12 appends Texts.Left formatted with 18.
    /// </summary>
    public string GetI18NText()
    {
        return GetMissionText() + (IsComplete ? string.Empty : ". " + GetMissionProgressText());
    }

    private string GetMissionText()
    {
        // Any type not listed here, including types MissionFactory never creates, throws
        // NotSupportedTypeException.
        switch (Type)
        {
            case TrackingEngine.TItems.COINS:
            case TrackingEngine.TItems.GEMS:
            case TrackingEngine.TItems.DAILY_LETTER:
                return GenerateMissionText(Texts.Collect, Texts.CollectInOneRun);
            case TrackingEngine.TItems.SPEND_COINS:
            case TrackingEngine.TItems.SPEND_GEMS:
                // Spend, play and upgrade missions pass null as the one-run template. They must be
                // created with isInOneRun false, because String.Format throws
                // ArgumentNullException on a null format.
                return GenerateMissionText(Texts.Spend, null);
            case TrackingEngine.TItems.DAILY_CHALLENGE:
                return GenerateMissionText(Texts.Complete, Texts.CompleteInOneRun);
            case TrackingEngine.TItems.DAILY_CHALLENGE_IN_A_ROW:
                return GetDailyChallengeInARowText();
            case TrackingEngine.TItems.COLLECT_SHIELD:
            case TrackingEngine.TItems.COLLECT_WINGS:
            case TrackingEngine.TItems.COLLECT_SNAIL:
            case TrackingEngine.TItems.COLLECT_SCORE_DOUBLER:
            case TrackingEngine.TItems.COLLECT_POWER_UP:
                return GenerateMissionText(Texts.PickUp, Texts.PickUpInOneRun);
            case TrackingEngine.TItems.SCORE:
                return GenerateScoreText();
            case TrackingEngine.TItems.HIGHSCORE:
                return GenerateHighscoreText();
            case TrackingEngine.TItems.NEW_SP_GAME:
                return GenerateMissionText(Texts.Play, null);
            case TrackingEngine.TItems.CONTINUE_GAME:
                return GenerateContinueGameText();
            case TrackingEngine.TItems.UPGRADE_SHIELD_TO_LVL:
            case TrackingEngine.TItems.UPGRADE_WINGS_TO_LVL:
            case TrackingEngine.TItems.UPGRADE_SCORE_DOUBLER_TO_LVL:
            case TrackingEngine.TItems.UPGRADE_SNAIL_TO_LVL:
            case TrackingEngine.TItems.UPGRADE_ALL_POWER_UPS_TO_LVL:
                return GenerateMissionText(Texts.Upgrade, null);
        }
        throw new NotSupportedTypeException(Type);
    }

    private string GenerateMissionText(string action, string actionInOneRun)
    {
        // The template gets {0} as the target amount and {1} as the item text that
        // TrackingEngine.te returns for this type and amount.
        return String.Format(IsInOneRun ? actionInOneRun : action, Ammount, TrackingEngine.te.GetI18nStringForTItem(Type, Ammount));
    }

    /// <summary>
    /// Three cases. A one-run mission formats the amount. A target above 1 uses the plural template
    /// with the amount. Any other target uses the fixed single-continue text, with no number.
    /// </summary>
    private string GenerateContinueGameText()
    {
        if (IsInOneRun)
        {
            return String.Format(Texts.ContinueGameInOneRun, Ammount);
        }
        else if (Ammount > 1)
        {
            return string.Format(Texts.ContinueGames, Ammount);
        }
        else
        {
            return Texts.ContinueGame;
        }
    }

    private string GenerateScoreText()
    {
        string action = IsInOneRun ? Texts.MakeScorePointsInOneRun : Texts.MakeScorePoints;
        return String.Format(action, Ammount);
    }

    private string GetDailyChallengeInARowText()
    {
        // The argument order differs from GenerateMissionText: here {0} is the item text and {1}
        // is the amount.
        return String.Format(Texts.CompleteDaysInARow, TrackingEngine.te.GetI18nStringForTItem(Type, Ammount), Ammount);
    }

    public string GetMissionProgressText()
    {
        // Remaining = target - progress. Example: target 200 and progress 50 shows 150.
        return string.Format(Texts.Left, Ammount - Progress);
    }

    private string GenerateHighscoreText()
    {
        // This text is fixed, so the target amount never appears in it.
        return Texts.BeatTheHighscore;
    }
}
