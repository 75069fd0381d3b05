/*
 * Declares a consumer's service-request record, an empty view class and the repository contract.
 * That contract's query takes a count of requests and returns history DTOs. Unlike the consumption
 * history query, its unit and consumer filters are nullable, so a caller may pass either one, both
 * or neither.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeSolicitacoes
{
    /// <summary>
    /// A service a consumer requested for a unit; Id is the request's code.
    /// </summary>
    public class HistoricoSolicitacoes
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public DateTime DataSolicitacao { get; set; }
        public string Descricao { get; set; }
        public string Status { get; set; }
    }

    public class HistoricoSolicitacoesView
    {
    }

    public interface IRepHistoricoSolicitacoes : IRepositorioBase<HistoricoSolicitacoes>
    {
        List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor);
    }
}
