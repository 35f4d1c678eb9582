namespace ZaltaTix.Util.ConfigurationManager
{
}
