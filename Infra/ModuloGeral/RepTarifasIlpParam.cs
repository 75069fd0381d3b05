/*
 * Repository for TarifasIlpParam entities over the shared Contexto, adding no members of its own.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepTarifasIlpParam : RepositorioBase<TarifasIlpParam>, IRepTarifasIlpParam
    {
        public RepTarifasIlpParam(Contexto contexto) : base(contexto)
        {
        }
    }
}
