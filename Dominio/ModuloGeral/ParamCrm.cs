/*
 * CRM settings entity holding URLs, message texts and display flags for the virtual agency, with
 * its repository contract. Return DTOs each carry one slice of those columns: the power-outage
 * message, the pole-removal message and the social links. RetInformacoesEmpresaDTO is the result
 * of BuscaInformacoesEmpresa and holds company data, which are not ParamCrm columns.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// CRM settings; the services read the first row.
    /// </summary>
    public class ParamCrm
    {
        public int Id { get; set; }
        public string UrlPoliticaPrivacidadeAv { get; set; }
        public string UrlEntendaSuaContaAv { get; set; }
        public string CorpoMsgFaltaEnergiaAv { get; set; }
        public string TituloMsgFaltaEnergiaAv { get; set; }
        /// <summary>
        /// The Exibir flags are strings, not bools, so any check compares text; this class fixes no
        /// set of accepted values.
        /// </summary>
        public string ExibirMsgFaltaEnergiaAv { get; set; }
        public string CorpoMsgRemocaoPostesAv { get; set; }
        public string TituloMsgRemocaoPostesAv { get; set; }
        public string ExibirMsgRemocaoPostesAv { get; set; }
        public string UrlLinkedin { get; set; }
        public string UrlFacebook { get; set; }
        public string UrlInstagram { get; set; }
        public string UrlTwitter { get; set; }
        public string UrlCadastro { get; set; }
    }

    public class ParamCrmView
    {
    }

    public interface IRepParamCrm : IRepositorioBase<ParamCrm>
    {
        RetInformacoesEmpresaDTO BuscaInformacoesEmpresa();
    }

    /// <summary>
    /// Property names match ParamCrm's exactly, so each value can be copied member for member from
    /// the settings row.
    /// </summary>
    public class RetDadosMsgFaltaDeEnergiaDTO
    {
        public string CorpoMsgFaltaEnergiaAv { get; set; }
        public string TituloMsgFaltaEnergiaAv { get; set; }
        public string ExibirMsgFaltaEnergiaAv { get; set; }
    }

    public class RetDadosMsgRemocaoPostesAvDTO
    {
        public string CorpoMsgRemocaoPostesAv { get; set; }
        public string TituloMsgRemocaoPostesAv { get; set; }
        public string ExibirMsgRemocaoPostesAv { get; set; }
    }

    /// <summary>
    /// Also carries UrlCadastro beside the four network URLs, again with names identical to
    /// ParamCrm's.
    /// </summary>
    public class RetLinkRedeSolcial
    {
        public string UrlLinkedin { get; set; }
        public string UrlFacebook { get; set; }
        public string UrlInstagram { get; set; }
        public string UrlTwitter { get; set; }
        public string UrlCadastro { get; set; }
    }

    /// <summary>
    /// The company's identification and contact details.
    /// </summary>
    public class RetInformacoesEmpresaDTO
    {
        public string Nome { get; set; }
        public string Inscricao { get; set; }
        public string Email { get; set; }
        public string Fone { get; set; }
    }
}
