using UnityEngine;

/// <summary>
/// The quest lines shown in the run and on the challenge screen.
/// </summary>
public class QuestHudManager : MonoBehaviour
{
    public QuestHud[] listQuestHud;

    /// <summary>
    /// Writes the current quest group's quests (three a group in the challenge sheet) on the lines.
    /// </summary>
    public void InitText(bool isPause)
    {
        GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
        for (int i = 0; i < listQuestHud.Length; i++)
        {
            int row = SaveGame._this.dataSaveDetail.currentQuestGroup * 3 + i;
            listQuestHud[i]._text.text = row < sheet.totalData ? sheet._propertyDetail[row].description : string.Empty;
        }
    }

    /// <summary>
    /// Marks the lines of the quests the player has done.
    /// </summary>
    public void InitTextCompete()
    {
        GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
        for (int i = 0; i < listQuestHud.Length; i++)
        {
            int row = SaveGame._this.dataSaveDetail.currentQuestGroup * 3 + i;
            if (row < sheet.totalData && SaveGame._this.dataSaveDetail._questProgress[i] >= sheet._propertyDetail[row].target)
            {
                listQuestHud[i]._text.text = sheet._propertyDetail[row].description + " - Completed!";
            }
        }
    }
}
