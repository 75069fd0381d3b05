using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCalcItem : RepositorioBase<CalcItem>, IRepCalcItem
    {
        public RepCalcItem(Contexto contexto) : base(contexto)
        {
        }
    }
}
