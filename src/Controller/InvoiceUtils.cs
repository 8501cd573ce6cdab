namespace DownloadCALVENIXInvoices.Controller
{
    public static class InvoiceUtils
    {
        /// <summary>
        /// Returns a composite format string with thousands grouping and n optional decimals. For n
        /// = 2 it gives "{0:#,0.##}", so 1234.5 prints "1,234.5". If n is zero or negative, no
        /// decimals are shown.
        /// </summary>
        public static string generatedecimailFotmat(int n)
        {
            if (n >= 1)
            {
                string str = "";
                for (int i = 0; i < n; i++)
                {
                    str += "#";
                }
                return "{0:#,0." + str + "}";
            }
            return "{0:#,0}";
        }

        /// <summary>
        /// Same shape for Vietnamese output: "," and "." in a format string always mean grouping
        /// and decimal point, and the culture given to string.Format supplies the characters, so
        /// with vi-VN n = 2 prints 1234.5 as "1.234,5".
        /// </summary>
        public static string generatedecimailFotmatVN(int n)
        {
            if (n >= 1)
            {
                string str = "";
                for (int i = 0; i < n; i++)
                {
                    str += "#";
                }
                return "{0:#,0." + str + "}";
            }
            return "{0:#,0}";
        }
    }
}
