using System;
using Dominio.ModuloGeral;

namespace Aplicacao.Infra
{
    /// <summary>
    /// Builds the print service's link for a document; the document itself is rendered by that
    /// service when the link is opened.
    /// </summary>
    public static class GeradorPDFUtil
    {
        /// <summary>
        /// Returns urlApiImpressao + "{tipo}?uc={codigoUc}&amp;id={id}&amp;token={token}", with a
        /// fresh token from the sign-in service.
        /// </summary>
        public static string Gerar(AutenticacaoExternaAgencia autenticacao, string urlApiImpressao, string urlApiSeldavio, string connectionString, string tipo, long codigoUc, int id)
        {
            var token = SeldavioUtil.RecuperarTokenSeldavio(autenticacao, urlApiSeldavio, connectionString);

            return urlApiImpressao + Uri.EscapeDataString(tipo)
                + "?uc=" + codigoUc
                + "&id=" + id
                + "&token=" + Uri.EscapeDataString(token);
        }
    }
}
