/// <summary>
/// Player sort kinds, in the order of the six sort labels the dropdown lists.
/// </summary>
public enum ESortType
{
	Sort_Grade,
	Sort_GradeOrder,
	Sort_Team,
	Sort_Position,
	Sort_Year,
	Sort_Level,
}
