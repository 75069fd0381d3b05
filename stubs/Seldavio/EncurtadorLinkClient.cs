// Stand-in for the maker's link shortener: derives the short link from a SHA-256 hash of the URL, no network.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Seldavio.EncurtadorLinkClient
{
    public class EncurtadorLinkClient
    {
        private const string UrlBase = "https://lnk.seldavio.local/";

        public string Encurtar(string url)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(url));
            string codigo = Convert.ToBase64String(hash)
                .Replace('+', '-')
                .Replace('/', '_')
                .TrimEnd('=');

            return UrlBase + codigo.Substring(0, 8);
        }
    }
}
