/*
 * Exposes fixed translation keys as static properties. Each read looks its key up again through
 * LocalizationManager, and nothing is cached here.
 */
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Ads_not_available { get { return LocalizationManager.GetTranslation("Ads not available"); } }
		public static string No_Internet_Access { get { return LocalizationManager.GetTranslation("No Internet Access"); } }
		public static string NETWORK__ { get { return LocalizationManager.GetTranslation("NETWORK !"); } }
		public static string OK { get { return LocalizationManager.GetTranslation("OK"); } }
	}
}
