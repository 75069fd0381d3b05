/*
 * Repository for voltage-level records with only base repository operations.
 */
using Dominio.Atendimentos.NiveisDeTensao;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepCrmNivelDeTensao : RepositorioBase<CrmNivelDeTensao>, IRepCrmNivelDeTensao
    {
        public RepCrmNivelDeTensao(Contexto contexto) : base(contexto)
        {
        }
    }
}
