using System.Configuration;

namespace GalroNix.Windows.Configuration
{
    /// <summary>
    /// Common base of the settings classes: the framework's ApplicationSettingsBase does the
    /// work (loading defaults, reading and saving the user's values).
    /// </summary>
    public abstract class ApplicationSettingsBaseCommon : ApplicationSettingsBase
    {
        public override void Save()
        {
            // Mono's settings provider fails to write a Keys setting that was never read, so
            // every value is read once before saving.
            foreach (SettingsProperty property in Properties)
            {
                _ = this[property.Name];
            }
            base.Save();
        }
    }
}
