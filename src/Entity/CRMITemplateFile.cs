/*
 * Holds one template's files: the template and signed PDF as raw byte arrays, and logo, pattern,
 * blurred and XML content as strings, with nullable layout and signing flags.
 */
using System;

namespace DownloadCALVENIXInvoices.Entity
{
    public class CRMITemplateFile
    {
        public System.Guid CRMTemplateFileId { get; set; }
        /// <summary>
        /// TemplateFile and PdfSigned hold whole byte arrays in memory, and either may be null.
        /// </summary>
        public byte[] TemplateFile { get; set; }
        public string LogoFile { get; set; }
        public string PatternBlurredFile { get; set; }
        public string PatternFile { get; set; }
        public string BlurredFile { get; set; }
        public string XML { get; set; }
        public Nullable<int> NumberLine { get; set; }
        public Nullable<bool> A5 { get; set; }
        public Nullable<bool> Logo { get; set; }
        public Nullable<bool> Blurred { get; set; }
        public byte[] PdfSigned { get; set; }
        public Nullable<bool> IsSign { get; set; }
        public Nullable<System.DateTime> Datetime { get; set; }
    }
}
