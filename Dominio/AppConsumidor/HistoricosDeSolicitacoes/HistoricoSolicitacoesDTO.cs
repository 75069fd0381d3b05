/*
 * A request-history row as the query returns it: the request's code, date, description and status.
 */
using System;

namespace Dominio.AppConsumidor.HistoricosDeSolicitacoes
{
    public class HistoricoSolicitacoesDTO
    {
        public int CodigoSolicitacao { get; set; }
        public DateTime DataSolicitacao { get; set; }
        public string Descricao { get; set; }
        public string Status { get; set; }
    }
}
