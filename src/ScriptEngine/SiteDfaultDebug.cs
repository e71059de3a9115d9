/*
 * Fills blank Config fields with fixed debug defaults.
 */
namespace ScriptEngine
{
	class SiteDfaultDebug
	{
        public static string DefaultUid = "1";
        public static string DefaultDomain = @"http://story.example/";
        public static string FirstName = "やまだ";
        public static string LastName = "はなこ";


        public static void ExtractForDebug(Config config)
        {
            // A null config is a no-op. Each field below is set only when it is null or empty and
            // its default is non-empty, so existing values are kept and blanking a default turns
            // that fill off.
            if (config == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(config.DlapUid) && !string.IsNullOrEmpty(DefaultUid))
            {
                config.DlapUid = DefaultUid;
            }

            if (string.IsNullOrEmpty(config.BaseUrl) && !string.IsNullOrEmpty(DefaultDomain))
            {
                config.BaseUrl = DefaultDomain;
            }

            if (string.IsNullOrEmpty(config.UserFirstName) && !string.IsNullOrEmpty(FirstName))
            {
                config.UserFirstName = FirstName;
            }

            if (string.IsNullOrEmpty(config.UserLastName) && !string.IsNullOrEmpty(LastName))
            {
                config.UserLastName = LastName;
            }
        }
    }
}
