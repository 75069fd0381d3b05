using Dominio.Infra;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCrmUcAdd : RepositorioBase<CrmUcAdd>, IRepCrmUcAdd
    {
        public RepCrmUcAdd(Contexto contexto) : base(contexto)
        {
        }
    }
}
