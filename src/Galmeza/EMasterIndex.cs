namespace Galmeza
{
    /// <summary>
    /// The master tables; the server's "master" answer names each table by the member in lower case.
    /// </summary>
    public enum EMasterIndex
    {
        CARD,
        CHARACTER,
        SKILL,
        ITEM,
        LEGENDIA,
        EXTERNALCONST,
        PASSIVE,
        PASSIVECONDITION,
        PASSIVEEFFECT,
        STAGE,
        BILLING
    }
}
