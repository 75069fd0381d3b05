/*
 * Decides whether a unit is without power by finding its row in the IRepSolicitacoesManUc
 * repository, then reads that request's opening and forecast dates to fill the return estimate.
 */
using Dominio.AppConsumidor.Solicitacoes;
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Dominio.ModuloGeral;
using System;
using System.Linq;

namespace Aplicacao.AppConsumidor.UcsMobiles
{
    public class AplicUcSemEnergia : IAplicUcSemEnergia
    {
        private readonly IRepSolicitacoes _repSolicitacoes;
        private readonly IRepSolicitacoesManUc _repSolicitacoesManUc;
        public AplicUcSemEnergia(IRepSolicitacoes repSolicitacoes, IRepSolicitacoesManUc repSolicitacoesManUc)
        {
            _repSolicitacoes = repSolicitacoes;
            _repSolicitacoesManUc = repSolicitacoesManUc;
        }
        public UcSemEnergiaDTO VerificarSeUCJaEstaSemEnergia(long codigoUc)
        {
            // These defaults mean the unit has power: code 0, return date 1900-01-01 when there is
            // no estimate, and SemEnergia false.
            UcSemEnergiaDTO dto = new UcSemEnergiaDTO()
            {
                CodigoSolicitacao = 0,
                PrevisaoRetorno = new DateTime(1900, 1, 1),
                SemEnergia = false

            };
            int solicitacao = _repSolicitacoesManUc.Recuperar().Where(x => x.CodigoUc == codigoUc).Select(x => x.Id).FirstOrDefault();
            // FirstOrDefault yields 0 when the unit has no row, so only a positive Id marks the
            // unit as without energy.
            if (solicitacao > 0)
            {
                dto.SemEnergia = true;
                dto.CodigoSolicitacao = solicitacao;
                var dataAbertura = _repSolicitacoes.Recuperar().Where(x => x.CodigoSolicitacao.Equals(solicitacao)).Select(x => x.dataSolicitacao).FirstOrDefault();
                var dataPrevisaoSolicitacao = _repSolicitacoes.Recuperar().Where(x => x.CodigoSolicitacao.Equals(solicitacao)).Select(x => x.dataFinalizacaoPrevista).FirstOrDefault();
                // Equal opening and forecast dates leave the 1900 default. For example, if both
                // are 10:00 the result keeps 1900-01-01, while a forecast of 14:00 sets
                // PrevisaoRetorno to 14:00.
                if (dataAbertura != dataPrevisaoSolicitacao)
                {
                    dto.PrevisaoRetorno = dataPrevisaoSolicitacao;
                }

            }
            return dto;
        }
    }
}
