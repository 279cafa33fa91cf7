/*
 * Exposes one shared application settings object that declares no settings properties of its own.
 */
namespace AutoDXF.Properties {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
		
		/// <summary>
		/// Synchronized wraps the new instance so that concurrent property access is serialized.
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		/// <summary>
		/// Returns the same wrapped instance on every call.
		/// </summary>
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
	}
}
