/*
 * Keeps the active mission set, stores it as JSON through IOUtils, and moves to the next set once
 * every mission in it is complete. The constructor tries to restore saved state. If nothing usable
 * is found, or the save has missions disabled, it builds set 0 from MissionFactory. Update polls
 * each mission, tells Controller.c about each newly completed one, and after a finished set starts
 * a new TrackingEngine period before building the next set. The factory index for a slot is set
 * number times mission count plus the slot.
 */
using System;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class MissionController
{
    public const int GEMS_ON_SET_COMPLETE = 12;

    /// <summary>
    /// Saved flag. When a save holds false, FromJson discards it and resets the tracking engine. A
    /// fresh start sets it to true.
    /// </summary>
    private bool areMissionsEnabled;

    private const string ARE_MISSIONS_ENABLED = "ME";
    private const string CURRENT_MISSION_SET = "CMS";
    private const string MISSIONS = "M";
    private const string SKIPPED_MISSIONS = "SM";
    private MissionFactory missionFactory;

    /// <summary>
    /// With three missions per set, set n uses factory indices 3n to 3n+2.
    /// </summary>
    private int currentMissionSet;
    /// <summary>
    /// Starts with three slots, but FromJson replaces the array with one sized to the saved list.
    /// generateMissionSet uses the current length, so a save with two missions would make later
    /// sets use indices 2n and 2n+1.
    /// </summary>
    private Mission[] currentMissions = new Mission[3];

    public MissionController()
    {
        missionFactory = new MissionFactory();
        // Load returns false when there is no save, when the save is blank, or when its enabled
        // flag is false. Any of these starts over at set 0.
        if (!Load())
        {
            currentMissionSet = 0;
            skippedMissions = 0;
            areMissionsEnabled = true;
            generateMissionSet(currentMissionSet);
        }
    }

    public int skippedMissions
    {
        get;
        private set;
    }

    /// <summary>
    /// The count is only kept in memory until Save is called. Analytics receives the new total.
    /// </summary>
    public void MissionSkipped()
    {
        ++skippedMissions;
        DravodexAnalytics.LogEvent("MissionSkipped", "Skipped", skippedMissions);
    }

    /// <summary>
    /// Only the set number and the missions are reset. The skip count, the enabled flag and the
    /// tracking engine stay as they are.
    /// </summary>
    public void Reset()
    {
        currentMissionSet = 0;
        generateMissionSet(currentMissionSet);
    }

    private bool Load()
    {
        string json = IOUtils.LoadMissions();
        // Null or whitespace-only data counts as no save.
        if (json != null && 0 < json.Trim().Length)
        {
            return this.FromJson(JSON.Parse(json));
        }
        return false;
    }

    /// <summary>
    /// Nothing in this class saves automatically, so changes are lost unless the owner calls this.
    /// </summary>
    public void Save()
    {
        IOUtils.SaveMissions(ToJson());
    }

    /// <summary>
    /// Output shape: {"CMS":"2","ME":"true","SM":"1","M":[mission,mission,mission]}. Every slot
    /// must hold a mission, because each one is asked for its JSON.
    /// </summary>
    public string ToJson()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("{\"").Append(CURRENT_MISSION_SET).Append("\":\"").Append(currentMissionSet).Append("\",\"");
        sb.Append(ARE_MISSIONS_ENABLED).Append("\":\"").Append(areMissionsEnabled ? "true" : "false").Append("\",\"");
        sb.Append(SKIPPED_MISSIONS).Append("\":\"").Append(skippedMissions).Append("\",\"");
        sb.Append(MISSIONS).Append("\":").Append("[");
        for (int i = 0; i < currentMissions.Length; ++i)
        {
            sb.Append(currentMissions[i].ToJson());
            if (i < currentMissions.Length - 1)
            {
                sb.Append(",");
            }
        }
        sb.Append("]}");

        return sb.ToString();
    }

    public bool FromJson(JSONNode n)
    {
        // The disabled check comes first. A disabled save restores nothing, and the constructor
        // then generates set 0.
        areMissionsEnabled = n[ARE_MISSIONS_ENABLED].AsBool;
        if (!areMissionsEnabled)
        {
            Debug.Log("missions not enable, so reset them, also reset the tracking engine!");
            TrackingEngine.te.Reset();
            return false;
        }

        currentMissionSet = n[CURRENT_MISSION_SET].AsInt;
        skippedMissions = n[SKIPPED_MISSIONS].AsInt;

        JSONArray missionsArray = n[MISSIONS].AsArray;
        // The array is resized to however many missions were saved.
        currentMissions = new Mission[missionsArray.Count];
        for (int i = 0; i < currentMissions.Length; ++i)
        {
            currentMissions[i] = new Mission(missionsArray[i]);
        }
        return true;
    }

    /// <summary>
    /// Example: set 2 with three slots asks the factory for indices 6, 7 and 8.
    /// </summary>
    private void generateMissionSet(int i)
    {
        for (int j = 0; j < currentMissions.Length; ++j)
        {
            currentMissions[j] = missionFactory.CreateMission(currentMissions.Length * i + j);
        }
    }

    public void Update()
    {
        bool allMissionsCompleted = true;
        for (int i = 0; i < currentMissions.Length; ++i)
        {
            if (currentMissions[i].Update())
            {
                Controller.c.MissionCompleted(i);
            }
            // Each mission's completion is read after its own Update, so a mission that finishes
            // on this call still counts toward the set.
            allMissionsCompleted &= currentMissions[i].IsComplete;
        }

        if (allMissionsCompleted)
        {
            // When a set is finished, the order is: start a new tracking period, build the next
            // set, then tell Controller.c.
            TrackingEngine.te.StartNewPeriod();
            // The pre-increment advances the set before building it. Finishing set 0 builds set 1
            // from indices 3, 4 and 5.
            generateMissionSet(++currentMissionSet);
            Controller.c.MissionSetCompleted();
        }
    }

    public int GetCurrentMissionSet()
    {
        return currentMissionSet;
    }

    /// <summary>
    /// pos is not checked. Values outside 0 to Length-1 throw IndexOutOfRangeException.
    /// </summary>
    public Mission GetCurrentMission(int pos)
    {
        return currentMissions[pos];
    }
}
