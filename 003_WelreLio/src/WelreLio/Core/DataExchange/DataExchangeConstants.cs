using System.Text;

namespace WelreLio.Core.DataExchange
{
    public static class DataExchangeConstants
    {
        /// <summary>
        /// The encoding of the exchanged entity files (UTF-8 without a byte order mark).
        /// </summary>
        public static readonly Encoding ENCODING = new UTF8Encoding(false);
    }
}
