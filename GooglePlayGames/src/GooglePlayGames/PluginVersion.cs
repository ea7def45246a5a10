/*
 * Holds the plugin's version identifiers as compile-time constants, which are copied into any code
 * that reads them.
 */
namespace GooglePlayGames
{
    public class PluginVersion
    {
        public const string VersionKeyCPP = "00911";
        public const string VersionKeyU5 = "00915";
        public const int VersionInt = 2325;
        public const string VersionString = "0.9.15";
        public const string VersionKey = "00915";
        public const int MinGmsCoreVersionCode = 0;
    }
}
