using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepConsumidor : RepositorioBase<Consumidor>, IRepConsumidor
    {
        public RepConsumidor(Contexto contexto) : base(contexto)
        {
        }
    }
}
