/// <summary>
/// The value of GameController.currentTime at night (0 is day).
/// </summary>
public enum TimePeriod
{
    Night = 1
}
