/*
 * Holds compile-time constants for the plugin: a license module id, error-reporting and CRM
 * endpoint settings, and release and naming labels, all copied into any referencing assembly when
 * it is compiled.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string IikoUserPin = "<iiko-user-pin>";
        public const string SentryDsn = "https://<sentry-public-key>@sentry.example/49";
        public const string ElkUrl = "https://crm4rest.elk.example";

        public const string ReleaseVersion = "0.4.7";
        public const string ReleaseType = "dev";

        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";
        public const string PluginName = "IxtanoPlugin";
    }
}
