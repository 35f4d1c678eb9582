namespace ZaltaTix.Util.ConfigurationManager.UnitTests
{
    /// <summary>
    /// The class that testclass.xml names for the CreateInstance tests.
    /// </summary>
    public class SmtpServer : IServer
    {
        private string host = "localhost";

        private short port = 25;

        public SmtpServer()
        {
        }

        public SmtpServer(string host, short port)
        {
            this.host = host;
            this.port = port;
        }

        /// <returns>The host and port, as "host:port".</returns>
        public override string ToString()
        {
            return host + ":" + port;
        }
    }
}
