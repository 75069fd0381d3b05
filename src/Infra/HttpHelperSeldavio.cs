/*
 * Builds URLs for the Seldavio API from configuration and reads the BANCOE2 connection string. The
 * base URL is normalized once at construction to end in "/", and MontaUrlSeldavio appends "api/",
 * the controller and an optional method to it.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Seldavio.NetCore.Infra.Base.Integracao;
using Dominio.Usuarios;

namespace Aplicacao.Infra
{
    public class HttpHelperSeldavio: HttpHelper
    {
        private readonly string _url;
        private IConfiguration _configuration;

        /// <summary>
        /// The base URL is read once here; a missing "UrlApiSeldavio" key throws on EndsWith.
        /// </summary>
        public HttpHelperSeldavio(IHttpContextAccessor context, IConfiguration configuration) : base (context)
        {
            _configuration = configuration;
            _url = RecuperarUrlSeldavio();
        }


        public string MontaUrlSeldavio(string controller, string metodo)
        {
            // Controller "Faturas" with method "Listar" gives base + "api/Faturas/Listar"; a null
            // or empty method gives base + "api/Faturas".
            return _url + "api/" + controller + (string.IsNullOrEmpty(metodo) ? "" : "/" + metodo);
        }

        public string RecuperarUrlSeldavio()
        {
            var urlSeldavio = _configuration.GetSection("UrlApiSeldavio").Value;

            // The slash guarantees that the "api/" appended later joins the base without a missing
            // separator.
            if (!urlSeldavio.EndsWith("/"))
                urlSeldavio = urlSeldavio + "/";

            return urlSeldavio;
        }

        public string RecuperarSC()
        {
            return _configuration.GetConnectionString("BANCOE2");
        }
    }
}
