/// <summary>
/// Values that live for the whole run, across scene loads.
/// </summary>
public class StaticData
{
    public static bool checkQualityDone = false;
}
