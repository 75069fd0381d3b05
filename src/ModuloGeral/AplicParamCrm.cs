/*
 * Application service that reads CRM parameters for the virtual agency: policy and account-help
 * URLs, message banner settings, company information and social network links. Most methods read
 * from the first parameter row only. Each method throws a generic Exception instead of returning
 * null when nothing usable is found.
 */
using System;
using System.Linq;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicParamCrm : AplicListaBase<ParamCrm, IRepParamCrm, ParamCrmView>, IAplicParamCrm
    {
        private readonly IRepParamCrm _repParamCrm;

        public AplicParamCrm(IUnitOfWork unitOfWork, IRepParamCrm repParamCrm)
            : base(unitOfWork, repParamCrm)
        {
            _repParamCrm = repParamCrm;
        }

        public string RecuperarUrlPoliticaPrivacidade()
        {
            // Only the first parameter row is used. With no rows, FirstOrDefault yields null,
            // which is rejected by the check below.
            var resp = _repParamCrm.Recuperar().Select(x => x.UrlPoliticaPrivacidadeAv).FirstOrDefault();
            // IsNullOrWhiteSpace alone already covers null and empty. A value such as "   " is
            // rejected just as a missing one is.
            if (string.IsNullOrEmpty(resp) || string.IsNullOrWhiteSpace(resp))
            {
                throw new Exception("Erro ao ler URL da política de privacidade nos parâmtros do Comercial.");
            }
            return resp;
        }

        public string RecuperarUrlEntendaSuaConta()
        {
            var resp = _repParamCrm.Recuperar().Select(x => x.UrlEntendaSuaContaAv).FirstOrDefault();
            if (string.IsNullOrEmpty(resp) || string.IsNullOrWhiteSpace(resp))
            {
                throw new Exception("Erro ao ler URL entenda sua conta nos parâmtros do Comercial.");
            }
            return resp;
        }

        public RetDadosMsgFaltaDeEnergiaDTO RecuperarDadosMsgFaltaDeEnergia()
        {
            // The projection runs in the query, so only these three columns are read. The fields
            // inside the DTO are not validated and may be empty.
            var resp = _repParamCrm.Recuperar().Select(x => new RetDadosMsgFaltaDeEnergiaDTO()
            {
                CorpoMsgFaltaEnergiaAv = x.CorpoMsgFaltaEnergiaAv,
                TituloMsgFaltaEnergiaAv = x.TituloMsgFaltaEnergiaAv,
                ExibirMsgFaltaEnergiaAv = x.ExibirMsgFaltaEnergiaAv
            }).FirstOrDefault();
            // resp is null only when the parameter table has no rows; a row with empty message
            // fields still passes.
            if (resp == null)
            {
                throw new Exception("Erro ao ler parâmetros do Agência virtual no Comercial.");
            }
            return resp;
        }

        public RetDadosMsgRemocaoPostesAvDTO RecuperarDadosMsgRemocaoPostesAv()
        {
            var resp = _repParamCrm.Recuperar().Select(x => new RetDadosMsgRemocaoPostesAvDTO()
            {
                CorpoMsgRemocaoPostesAv = x.CorpoMsgRemocaoPostesAv,
                TituloMsgRemocaoPostesAv = x.TituloMsgRemocaoPostesAv,
                ExibirMsgRemocaoPostesAv = x.ExibirMsgRemocaoPostesAv
            }).FirstOrDefault();
            if (resp == null)
            {
                throw new Exception("Erro ao ler parâmetros do Agência virtual no Comercial.");
            }
            return resp;
        }

        public RetInformacoesEmpresaDTO BuscaInformacoesEmpresa()
        {
            // The work is delegated to the repository, and only a null result is treated as an
            // error here.
            var resp = _repParamCrm.BuscaInformacoesEmpresa();

            if (resp == null)
            {
                throw new Exception("Erro ao ler parâmetros do Agência virtual no Comercial.");
            }

            return resp;
        }

        public RetLinkRedeSolcial RecuperarLinksRedeSocial()
        {
            // The five URLs are copied without checks. The exception below is raised only when no
            // parameter row exists, not when individual links are empty.
            var resp = _repParamCrm.Recuperar().Select(x => new RetLinkRedeSolcial()
            {
                UrlLinkedin = x.UrlLinkedin,
                UrlFacebook = x.UrlFacebook,
                UrlInstagram = x.UrlInstagram,
                UrlTwitter = x.UrlTwitter,
                UrlCadastro = x.UrlCadastro
            }).FirstOrDefault();
            if (resp == null)
            {
                throw new Exception("Erro ao ler Url das redes sociais do agência.");
            }
            return resp;
        }
    }
}
