using System;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.Solicitacoes
{
    /// <summary>
    /// An outage request; CodigoSolicitacao is its key.
    /// </summary>
    public class Solicitacoes
    {
        public int CodigoSolicitacao { get; set; }
        public DateTime dataSolicitacao { get; set; }
        public DateTime dataFinalizacaoPrevista { get; set; }
    }

    public interface IRepSolicitacoes : IRepositorioBase<Solicitacoes>
    {
    }
}
