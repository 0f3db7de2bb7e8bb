namespace TorbeTo.projects.NSFConverter
{
    /// <summary>
    /// One saved pair: a Notes name (CN=...) and the SMTP address it is written as.
    /// </summary>
    public class NSSMTPCN
    {
        public string smtp_address { get; set; }
        public string cn_address { get; set; }
    }
}
