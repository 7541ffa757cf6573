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

    /// <summary>
    /// Opens the next challenge of the save once its reset time has passed; the one after opens a
    /// day later.
    /// </summary>
    public void ConfigValue()
    {
        DailyQuest daily = SaveGame._this.dataSaveDetail.dailyQuest;
        if (DateTime.Now >= daily.TimeToReset)
        {
            daily.QuestState = QuestStates.New;
            daily.TimeToReset = DateTime.Today.AddDays(1);
        }
    }

    /// <summary>Meters to run in one run for the current challenge: 200 more each challenge.</summary>
    public int GetTarget()
    {
        return 200 * (CurrentIndex + 1);
    }
}
