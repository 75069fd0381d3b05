using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.SolicitacoesManobrasUc
{
    /// <summary>
    /// Links an outage request (Id, the request's CodigoSolicitacao) to a unit it affects.
    /// </summary>
    public class SolicitacoesManUc
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
    }

    public interface IRepSolicitacoesManUc : IRepositorioBase<SolicitacoesManUc>
    {
    }
}
