using System.Windows.Forms;

namespace TorbeTo
{
    #region 枚举信息

    /// <summary>
    /// 枚举
    /// </summary>
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5,
    }

    /// <summary>
    /// Values look like bit sets: each subtype includes its family bit, so Text_plain 3 = Text 1 |
    /// 2, and Multipart_mixed 24576 = Multipart 8192 | 16384. Test for a family with a bitwise AND.
    /// </summary>
    public enum MediaType_enum
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        NotSpecified = 0x100000,
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0x200000,
        Text = 1,
        Text_plain = 3,
        Text_html = 5,
        Text_xml = 9,
        Text_rtf = 17,

        Image = 32,
        Image_gif = 96,
        Image_tiff = 160,
        /// <summary>
        /// 544 = 512 + 32: its own subtype bit with the Image bit.
        /// </summary>
        Image_jpeg = 544,

        Audio = 256,

        Video = 1024,

        Application = 2048,
        Application_octet_stream = 6144,

        Multipart = 8192,
        Multipart_mixed = 24576,
        Multipart_alternative = 40960,
        Multipart_parallel = 73728,
        Multipart_related = 139264,
        Multipart_signed = 270336,

        /// <summary>
        /// 524288: a family bit of its own, not the Multipart bit.
        /// </summary>
        Message = 524288
    }


    /// <summary>
    /// Content disposition.
    /// </summary>
    public enum ContentDisposition_enum
    {
        /// <summary>
        /// Attachment.
        /// </summary>
        Attachment = 0,

        /// <summary>
        /// Inline.
        /// </summary>
        Inline = 1,

        /// <summary>
        /// Not specified.
        /// </summary>
        NotSpecified = 30,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 40
    }


    /// <summary>
    /// Content transfer encoding.
    /// </summary>
    public enum ContentTransferEncoding_enum
    {
        /// <summary>
        /// 7-bit encoding. All characters are 7-bit.
        /// </summary>
        _7bit = 1,

        /// <summary>
        /// 8-bit encoding. All characters are 8-bit.
        /// </summary>
        _8bit = 2,

        /// <summary>
        /// Binary data.
        /// </summary>
        Binary = 3,

        /// <summary>
        /// Quoted-printable encoding. Most human-readable text.
        /// </summary>
        QuotedPrintable = 4,

        /// <summary>
        /// Base64 encoding. Most binary data.
        /// </summary>
        Base64 = 5,

        /// <summary>
        /// Not specified.
        /// </summary>
        NotSpecified = 30,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 40
    }
    #endregion


    /// <summary>
    /// Implemented by the main form so that child forms can open the browse and export windows
    /// without holding a reference to a concrete form.
    /// </summary>
    public interface SubformCallback
    {
        /// <summary>
        /// 打开数据文件
        /// </summary>
        void OpenBrowseWindow();
        /// <summary>
        /// 打开导出窗口
        /// </summary>
        void ExportDataWindow();
        void ExportGmailWindow();
        void ExportOffice365Window();


    }

    /// <summary>
    /// The range that Begin or SetRange sets must come before StepTo or Increment; long tasks
    /// should poll IsAborting between steps and stop when it is true.
    /// </summary>
    public interface IProgressCallback
    {
        void Begin(int minimum, int maximum);

        void Begin();

        void SetRange(int minimum, int maximum);


        void SetText(string text);

        void StepTo(int val);


        void Increment(int val);


        /// <summary>
        /// Read by worker code, so implementations should return it without blocking.
        /// </summary>
        bool IsAborting { get; }


        void End();
    }

}
