/*
 * Contract for reading CRM parameters: configured URLs come back as plain strings, while the
 * grouped message, social link and company data come back as DTOs.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicParamCrm : IAplicListaBase<ParamCrmView>
    {
        string RecuperarUrlPoliticaPrivacidade();
        string RecuperarUrlEntendaSuaConta();
        RetDadosMsgFaltaDeEnergiaDTO RecuperarDadosMsgFaltaDeEnergia();
        RetDadosMsgRemocaoPostesAvDTO RecuperarDadosMsgRemocaoPostesAv();
        RetLinkRedeSolcial RecuperarLinksRedeSocial();
        RetInformacoesEmpresaDTO BuscaInformacoesEmpresa();
    }
}
