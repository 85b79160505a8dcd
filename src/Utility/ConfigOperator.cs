using System.Web;

namespace Utility.Other.Files
{
    public enum ConfigType
    {
        AppSettings
    }

    /// <summary>
    /// Edits the site's web.config through the configuration API. Mono restarts the application at once
    /// when web.config is written as a plain file, aborting the request that wrote it; a save through
    /// the API doesn't restart it, so the running application is handed the new values too.
    /// </summary>
    public class ConfigOperator
    {
        private readonly System.Configuration.Configuration file = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
        private readonly System.Configuration.Configuration running = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(HttpRuntime.AppDomainAppVirtualPath);

        public ConfigOperator(ConfigType type)
        {
        }

        /// <summary>
        /// Sets the connection string called name, adding it when missing.
        /// </summary>
        public void SetConnectionString(string name, string value)
        {
            SetConnectionString(file, name, value);
        }

        public void Save()
        {
            file.Save();
            foreach (System.Configuration.ConnectionStringSettings s in file.ConnectionStrings.ConnectionStrings)
                SetConnectionString(running, s.Name, s.ConnectionString);
        }

        private static void SetConnectionString(System.Configuration.Configuration config, string name, string value)
        {
            System.Configuration.ConnectionStringSettings add = config.ConnectionStrings.ConnectionStrings[name];
            if (add == null)
                config.ConnectionStrings.ConnectionStrings.Add(new System.Configuration.ConnectionStringSettings(name, value));
            else if (add.ConnectionString != value)
                add.ConnectionString = value;
        }
    }
}
