/*
 * A repository for monthly tariff-flag rows that adds nothing to the base repository's operations.
 */
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepBandeiraTarifariaMensal : RepositorioBase<BandeiraTarifariaMensal>, IRepBandeiraTarifariaMensal
    {
        public RepBandeiraTarifariaMensal(Contexto contexto) : base(contexto)
        {
        }
    }
}
