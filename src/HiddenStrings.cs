namespace TorbeTo
{
    /// <summary>
    /// Placeholder for the hidden strings: each field holds its own name; the real texts are not part of this source.
    /// </summary>
    public static class Consts
    {
        public const string _FONT_DEFAULT = nameof(_FONT_DEFAULT);
        public const string _FONT_TITLE = nameof(_FONT_TITLE);
        public const string _IMAP_BOXJUNK = nameof(_IMAP_BOXJUNK);
        public const string _IMAP_CMDCONNECT = nameof(_IMAP_CMDCONNECT);
        public const string _IMAP_DFLTPORT = nameof(_IMAP_DFLTPORT);
        public const string _IMAP_DFLTSERVER = nameof(_IMAP_DFLTSERVER);
        public const string _IMAP_ERR013 = nameof(_IMAP_ERR013);
        public const string _IMAP_ERR014 = nameof(_IMAP_ERR014);
        public const string _IMAP_ERR015 = nameof(_IMAP_ERR015);
        public const string _IMAP_ERR016 = nameof(_IMAP_ERR016);
        public const string _IMAP_ERR017 = nameof(_IMAP_ERR017);
        public const string _IMAP_ERR018 = nameof(_IMAP_ERR018);
        public const string _IMAP_ExplicitSSL = nameof(_IMAP_ExplicitSSL);
        public const string _IMAP_INFO04 = nameof(_IMAP_INFO04);
        public const string _IMAP_INFO05 = nameof(_IMAP_INFO05);
        public const string _IMAP_INFO06 = nameof(_IMAP_INFO06);
        public const string _IMAP_ImplicitSSL = nameof(_IMAP_ImplicitSSL);
        public const string _IMAP_LBLENCRYPT = nameof(_IMAP_LBLENCRYPT);
        public const string _IMAP_LBLPORT = nameof(_IMAP_LBLPORT);
        public const string _IMAP_LBLPWD = nameof(_IMAP_LBLPWD);
        public const string _IMAP_LBLSERVER = nameof(_IMAP_LBLSERVER);
        public const string _IMAP_LBLSTATUS = nameof(_IMAP_LBLSTATUS);
        public const string _IMAP_LBLUNAME = nameof(_IMAP_LBLUNAME);
        public const string _IMAP_NOTE01 = nameof(_IMAP_NOTE01);
        public const string _IMAP_NOTE02 = nameof(_IMAP_NOTE02);
        public const string _IMAP_NOTE03 = nameof(_IMAP_NOTE03);
        public const string _IMAP_NonEncrypted = nameof(_IMAP_NonEncrypted);
        public const string _IMAP_SSLAuto = nameof(_IMAP_SSLAuto);
        public const string _IMAP_StartTLSAuto = nameof(_IMAP_StartTLSAuto);
        public const string _IMAP_TITLE = nameof(_IMAP_TITLE);
        public const string _imap_DfltBox = nameof(_imap_DfltBox);
        public const string _imap_UserCancelled = nameof(_imap_UserCancelled);
    }

    /// <summary>
    /// Placeholder: the texts stay hidden, so Decrypted gives back what it is given.
    /// </summary>
    public static class Util
    {
        public static string Decrypted(string value) => value;
    }

    /// <summary>
    /// Placeholder: the texts stay hidden, so each id is given back as its text.
    /// </summary>
    public static class StringLiterals
    {
        public static string Get(int id) => id.ToString();
    }
}
