/// <summary>
/// Integer codes for bot types that botcontroller matches against its type field.
/// </summary>
public static class C
{
    public const int knight = 1;
    public const int ghost = 2;
    public const int corpse = 0;
    public const int bear = 3;
    public const int facture = 4;
}
