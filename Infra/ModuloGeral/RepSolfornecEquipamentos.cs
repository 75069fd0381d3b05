using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSolfornecEquipamentos : RepositorioBase<SolfornecEquipamentos>, IRepSolfornecEquipamentos
    {
        public RepSolfornecEquipamentos(Contexto contexto) : base(contexto)
        {
        }
    }
}
