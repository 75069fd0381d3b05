/*
 * Looks up per-region public-lighting settings: the warning message title and body, and the
 * GerarServicoAv value. Each method considers only rows whose Id equals the region code and whose
 * InicioVigencia is not after the first day of the current month. From those it takes the one that
 * started most recently. It throws when nothing usable is found.
 */
using System;
using System.Linq;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;
using System.Transactions;
using Dominio.Infra;
using Aplicacao.Infra;
using Microsoft.Extensions.Configuration;

namespace Aplicacao.ModuloGeral
{
    public class AplicTarifasIlpParam : AplicListaBase<TarifasIlpParam, IRepTarifasIlpParam, TarifasIlpParamView>, IAplicTarifasIlpParam
    {
        private readonly IRepTarifasIlpParam _repTarifasIlpParam;

        #region construtor        
        public AplicTarifasIlpParam(
            IUnitOfWork unitOfWork, IRepTarifasIlpParam repTarifasIlpParam)
            :
            base(unitOfWork, repTarifasIlpParam)
        {
            _repTarifasIlpParam = repTarifasIlpParam;
        }
        #endregion

        public RetDadosMsgIluminacaoPublicaDTO RecuperarDadosMsgIluminacaoPublica(int codigoRegiao)
        {
            // First day of the current month; for example, on the 17th of a month the cut-off is the
            // 1st, so a row starting later that month is not yet in force.
            DateTime competenciaAtual = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            // Descending order plus FirstOrDefault yields the latest row already in force; for
            // example, with rows starting in January and March, a query in April returns the March
            // row.
            var query = _repTarifasIlpParam.Recuperar()
                            .Where(p => p.Id == codigoRegiao &&
                                        p.InicioVigencia <= competenciaAtual)
                                        .OrderByDescending(x => x.InicioVigencia)
                                        .Select(x => new RetDadosMsgIluminacaoPublicaDTO() { CorpoMensagemAv = x.CorpoMensagemAv, TituloMensagemAv = x.TituloMensagemAv })
                                        .FirstOrDefault();

            // A region with no row in force is reported as an exception rather than a null result.
            if (query == null)
                throw new Exception("Erro ao ler configurações de iluminação pública por município no Comercial.");

            return query;
        }

        public string RecuperarGerarServicoIluminacaoPublica(int codigoRegiao)
        {
            // Same month-start cut-off as the message lookup.
            DateTime competenciaAtual = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            var query = _repTarifasIlpParam.Recuperar()
                            .Where(p => p.Id == codigoRegiao &&
                                        p.InicioVigencia <= competenciaAtual)
                                        .OrderByDescending(x => x.InicioVigencia)
                                        .Select(x => x.GerarServicoAv)
                                        .FirstOrDefault();

            // A row in force whose GerarServicoAv is null or empty fails the same way as having no
            // row at all.
            if (String.IsNullOrEmpty(query))
                throw new Exception("Erro ao ler configurações de iluminação pública por município no Comercial.");

            return query;
        }
    }
}
