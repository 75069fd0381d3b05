/*
 * Repository for print log rows with only base repository operations.
 */
using Dominio.Atendimentos;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepCrmLogsImpressao : RepositorioBase<CrmLogsImpressao>, IRepCrmLogsImpressao
    {
        public RepCrmLogsImpressao(Contexto contexto) : base(contexto)
        {
        }
    }
}
