/*
 * Empty subclass giving this assembly an ApplicationSettingsBase built on
 * ApplicationSettingsBaseCommon.
 */
using System.Configuration;
using GalroNix.Windows.Configuration;

namespace System.Configuration
{
    internal class ApplicationSettingsBase : ApplicationSettingsBaseCommon
    {
    }
}
