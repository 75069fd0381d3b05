using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeSolicitacoes
{
    public class HistoricoSolicitacoes
    {
        public int Id { get; set; }
    }

    public class HistoricoSolicitacoesView
    {
    }

    public interface IRepHistoricoSolicitacoes : IRepositorioBase<HistoricoSolicitacoes>
    {
        List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor);
    }
}
