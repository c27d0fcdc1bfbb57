using System.Runtime.CompilerServices;

namespace a
{
    /// <summary>
    /// The magnifier part's hidden strings, as opaque tokens. A settings key is the name of the
    /// property that asks for it, which is how ApplicationSettingsBase finds the setting.
    /// </summary>
    internal static class o
    {
        public static string bt([CallerMemberName] string key = null) => key;
        public static string bu([CallerMemberName] string key = null) => key;
        public static string bv([CallerMemberName] string key = null) => key;
        public static string bw([CallerMemberName] string key = null) => key;
        public static string bx([CallerMemberName] string key = null) => key;
        public static string bz([CallerMemberName] string key = null) => key;
        public static string ca([CallerMemberName] string key = null) => key;
        public static string cb([CallerMemberName] string key = null) => key;
        public static string cc([CallerMemberName] string key = null) => key;
        public static string cd([CallerMemberName] string key = null) => key;
        public static string ce([CallerMemberName] string key = null) => key;
        public static string cf([CallerMemberName] string key = null) => key;
        public static string cg([CallerMemberName] string key = null) => key;
        public static string ch([CallerMemberName] string key = null) => key;

        // The markers of MagnifierViewport.CursorArea: it starts from cr and appends one of
        // ci/cj (cursor left/right of the lens centre), one of ck/cl (above/below), cm (inside
        // the inflated lens) or co (well outside it on X), and cn (inside its vertical range) or
        // cp (well outside it on Y). No token is found inside a string of the others. HandleMove
        // steps the lens while cq (cm) is there or the string is longer than 4: co and cp are
        // three characters long and the rest one, so cn alone (3) or no movement marker (2)
        // leave the lens where it is.
        public static string ci() => "i";
        public static string cj() => "j";
        public static string ck() => "k";
        public static string cl() => "l";
        public static string cm() => "m";
        public static string cn() => "n";
        public static string co() => "ooo";
        public static string cp() => "ppp";
        public static string cq() => cm();
        public static string cr() => string.Empty;
    }
}
