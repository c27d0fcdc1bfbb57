/*
 * Returns fixed string tokens. Every method gives back its own identifier, taken by nameof at
 * compile time, so no state or lookup is involved and the value can never differ from the method's
 * name.
 */
namespace App.Strings
{
    /// <summary>
    /// The program's string table. Each method returns an opaque token, its own name; the
    /// resources that the program looks up by these strings are keyed to the same tokens.
    /// </summary>
    internal static class StringTable
    {
        /// <summary>
        /// Renaming any of these methods changes the string it returns, and with it the key its
        /// resource must carry. The results are compile-time constants, so every call returns the
        /// same literal.
        /// </summary>
        public static string GetString0() => nameof(GetString0);
        public static string GetString1() => nameof(GetString1);
        public static string GetString2() => nameof(GetString2);
        public static string GetString3() => nameof(GetString3);
        public static string GetString4() => nameof(GetString4);
        public static string GetString5() => nameof(GetString5);
        public static string GetString6() => nameof(GetString6);
        public static string GetString7() => nameof(GetString7);
        public static string GetString9() => nameof(GetString9);
        public static string GetString11() => nameof(GetString11);
        public static string GetString12() => nameof(GetString12);
        public static string GetString13() => nameof(GetString13);
        public static string GetString15() => nameof(GetString15);
        public static string GetString16() => nameof(GetString16);
        public static string GetString17() => nameof(GetString17);
        public static string GetString18() => nameof(GetString18);
        public static string GetString19() => nameof(GetString19);
        public static string GetString28() => nameof(GetString28);
        public static string GetString29() => nameof(GetString29);
        public static string GetString30() => nameof(GetString30);
        public static string GetString31() => nameof(GetString31);
        public static string GetString32() => nameof(GetString32);
        public static string GetString33() => nameof(GetString33);
        public static string GetString34() => nameof(GetString34);
    }
}
