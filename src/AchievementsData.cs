/// <summary>
/// The achievements text as JsonUtility reads it: {"achievements": [ ... ]}.
/// </summary>
[System.Serializable]
public class AchievementsData
{
    public OneAchievementData[] achievements;
}
