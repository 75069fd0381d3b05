using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepTarifasIlpParam : RepositorioBase<TarifasIlpParam>, IRepTarifasIlpParam
    {
        public RepTarifasIlpParam(Contexto contexto) : base(contexto)
        {
        }
    }
}
