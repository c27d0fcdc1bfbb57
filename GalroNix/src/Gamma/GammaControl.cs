using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Gamma
{
    /// <summary>
    /// Gamma Değerlerini Degistirmek için kullanılan metotların dığer icindeki statik sınıfı
    /// </summary>
    static class GammaControl
    {
        /// <summary>
        /// kırmızı yesŞll ve mavi değerlerini temsil eden alanlar(FIELDS)
        /// </summary>
        public struct GammaRamp
        {
            /// <summary>
            /// Each channel must hold exactly 256 entries. ByValArray with SizeConst lays the
            /// arrays out inline, so the struct matches the 3×256 ushort block the gdi32 gamma
            /// calls read and write.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Red;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Green;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Blue;
        }
        /// <summary>
        /// Dll kullanmamız için gerekli metot
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SetDeviceGammaRamp")]
        public static extern bool SetDeviceGammaRamp(IntPtr hDC, ref GammaRamp ramp);
        /// <summary>
        /// Dll kullanmamız için gerekli metot
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetDC")]
        public static extern IntPtr GetDC(IntPtr hWnd);
        /// <summary>
        /// Dll kullanmamız için gerekli metot
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceGammaRamp")]
        public static extern int GetDeviceGammaRamp(IntPtr hDC, ref GammaRamp ramp);
        /// <summary>
        /// Dll kullanmamız için gerekli metot
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        /// <summary>
        /// Gamma değerini almamızı sağlayan metot
        /// </summary>
        public static int GetBrightness()
        {
            GammaRamp GR = new GammaRamp();
            GR.Red = new ushort[256];
            GR.Green = new ushort[256];
            GR.Blue = new ushort[256];
            IntPtr DC = GetDC(IntPtr.Zero);
            GetDeviceGammaRamp(DC, ref GR);
            ReleaseDC(IntPtr.Zero, DC);
            // SetBrightness stores i*(value+128) at entry i, so entry 1 minus 128 gives back the
            // value. For example, value 100 stores 228 and this returns 100. A ramp that
            // SetBrightness did not write gives other numbers.
            return GR.Red[1] - 128;
        }
        /// <summary>
        /// value parametresinden aldığı interger değere göre gamma'yı değiştiren metot
        /// </summary>
        public static void SetBrightness(int value)
        {
            // Values outside 1..256 leave the device ramp unchanged.
            if (value <= 256 && value >= 1)
            {

                GammaRamp gr = new GammaRamp();
                gr.Red = new ushort[256];
                gr.Green = new ushort[256];
                gr.Blue = new ushort[256];
                // Entry 0 is never written, so it stays 0.
                for (int i = 1; i < 256; i++)
                {
                    // The ramp is linear with slope value+128 and is clamped to 65535. Value 128
                    // gives slope 256, so entry 255 becomes 65280. Value 256 gives slope 384, and
                    // the clamp applies from entry 171 on (171*384 = 65664).
                    int entry = i * (value + 128);
                    if (entry > 65535)
                    {
                        entry = 65535;
                    }
                    // All three channels get the same curve, so only overall intensity changes,
                    // not tint.
                    gr.Red[i] = gr.Blue[i] = gr.Green[i] = (ushort)entry;
                }
                IntPtr DC = GetDC(IntPtr.Zero);
                SetDeviceGammaRamp(DC, ref gr);
                ReleaseDC(IntPtr.Zero, DC);
            }
            GetBrightness();
        }
    }
}
