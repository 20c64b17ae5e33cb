/// <summary>
/// Which monster types hunt now. Set by botcontroller.seen, cleared by a light and by replay.
/// </summary>
public static class Activebot
{
    public static bool knight;
    public static bool ghost;
    public static bool bear;
    public static bool corpse;
}
