using System;

/// <summary>
/// The daily challenge: which of the day's quests is current and when the set resets. Saved in
/// SaveGame.DataSaveDetail.dailyQuest.
/// </summary>
[Serializable]
public class DailyQuest
{
    public enum QuestStates { Same, New }

    public DateTime TimeToReset = DateTime.Today.AddDays(1);
    public int CurrentIndex;
    public QuestStates QuestState;

    public void ConfigValue()
    {
    }
}
