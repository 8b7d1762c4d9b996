namespace Galletor.Hunter.Config
{
    /// <summary>
    /// The game's systems, as named in the unlock table.
    /// </summary>
    public enum ModuleEnum
    {
        WorldBoss
    }
}
