namespace ZaltaTix.Util.ConfigurationManager.UnitTests
{
    /// <summary>
    /// Reads a colour number as the colour's name: "2" gives "GREEN".
    /// </summary>
    public class MyParsingPreference1 : IParsingPreference
    {
        private static readonly string[] names = {"RED", "BLUE", "GREEN"};

        public string Parse(string val)
        {
            return names[int.Parse(val)];
        }
    }
}
