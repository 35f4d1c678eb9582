namespace ZaltaTix.Util.ConfigurationManager.UnitTests
{
    /// <summary>
    /// The type that the CreateInstance tests ask for.
    /// </summary>
    public interface IServer
    {
    }
}
