using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUseUf : RepositorioBase<UseUf>, IRepUseUf
    {
        public RepUseUf(Contexto contexto) : base(contexto)
        {
        }
    }
}
