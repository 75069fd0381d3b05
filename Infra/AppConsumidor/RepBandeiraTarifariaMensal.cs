using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepBandeiraTarifariaMensal : RepositorioBase<BandeiraTarifariaMensal>, IRepBandeiraTarifariaMensal
    {
        public RepBandeiraTarifariaMensal(Contexto contexto) : base(contexto)
        {
        }
    }
}
