/// <summary>
/// Describes one queued banner event: its kind plus optional message strings, which are set once in
/// the constructor and read by DropDown when the event is shown.
/// </summary>
public class ProgressItem {

    public enum ProgressItemType
    {
        DC_LETTER_COLLECTED,
        DC_COMPLETED,
        MISSION_COMPLETED,
        MISSION_SET_COMPLETED,
        CHALLENGE_WON
    }

    public ProgressItem(ProgressItemType type, string data = null, string data2 = null)
    {
        this.Type = type;
        this.Data = data;
        this.Data2 = data2;
    }

    public ProgressItemType Type { get; private set; }
    public string Data { get; private set; }
    public string Data2 { get; private set; }
}
