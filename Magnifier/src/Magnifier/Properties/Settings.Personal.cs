using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace Magnifier.Properties
{
    [GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("")]
        public string ColorMode
        {
            get
            {
                return ((string)(this[a.o.bt()]));
            }
            set
            {
                this[a.o.bt()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool Detached
        {
            get
            {
                return ((bool)(this[a.o.bu()]));
            }
            set
            {
                this[a.o.bu()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("0, 0")]
        public Point Location
        {
            get
            {
                return ((Point)(this[a.o.bv()]));
            }
            set
            {
                this[a.o.bv()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("100")]
        public int RefreshDelay
        {
            get
            {
                return ((int)(this[a.o.bw()]));
            }
            set
            {
                this[a.o.bw()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("500, 500")]
        public Size Size
        {
            get
            {
                return ((Size)(this[a.o.bx()]));
            }
            set
            {
                this[a.o.bx()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("2")]
        public float Zoom
        {
            get
            {
                return ((float)(this[a.o.bz()]));
            }
            set
            {
                this[a.o.bz()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool LockedCursor
        {
            get
            {
                return ((bool)(this[a.o.ca()]));
            }
            set
            {
                this[a.o.ca()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("Default")]
        public string SizeMode
        {
            get
            {
                return ((string)(this[a.o.cb()]));
            }
            set
            {
                this[a.o.cb()] = value;
            }
        }
     
        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool HKCtrl
        {
            get
            {
                return ((bool)(this[a.o.cc()]));
            }
            set
            {
                this[a.o.cc()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool HKAlt
        {
            get
            {
                return ((bool)(this[a.o.cd()]));
            }
            set
            {
                this[a.o.cd()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool HKShift
        {
            get
            {
                return ((bool)(this[a.o.ce()]));
            }
            set
            {
                this[a.o.ce()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("False")]
        public bool HKWin
        {
            get
            {
                return ((bool)(this[a.o.cf()]));
            }
            set
            {
                this[a.o.cf()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("None")]
        public Keys HKKey
        {
            get
            {
                return ((Keys)(this[a.o.cg()]));
            }
            set
            {
                this[a.o.cg()] = value;
            }
        }

        [UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute(), DefaultSettingValueAttribute("1")]
        public int Opacity
        {
            get
            {
                return ((int)(this[a.o.ch()]));
            }
            set
            {
                this[a.o.ch()] = value;
            }
        }
    }
}
