namespace QuaviNia.XTime.MCN.Enum.Plan;

/// <summary>
/// 考试答题状态
/// </summary>
public enum ExamAnswerStatus
{
    None
}
