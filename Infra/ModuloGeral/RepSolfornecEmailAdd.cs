using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSolfornecEmailAdd : RepositorioBase<SolfornecEmailAdd>, IRepSolfornecEmailAdd
    {
        public RepSolfornecEmailAdd(Contexto contexto) : base(contexto)
        {
        }
    }
}
