/// <summary>
/// Which monster types the active camera sees now. Set and cleared by botcontroller.seen.
/// </summary>
public static class bbool
{
    public static bool knight;
    public static bool ghost;
    public static bool bear;
    public static bool corpse;
}
