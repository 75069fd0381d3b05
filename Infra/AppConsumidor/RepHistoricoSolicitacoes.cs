using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepHistoricoSolicitacoes : RepositorioBase<HistoricoSolicitacoes>, IRepHistoricoSolicitacoes
    {
        public RepHistoricoSolicitacoes(Contexto contexto) : base(contexto)
        {
        }

        public List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor)
        {
            throw new NotImplementedException();
        }
    }
}
