using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUseEmpresas : RepositorioBase<UseEmpresas>, IRepUseEmpresas
    {
        public RepUseEmpresas(Contexto contexto) : base(contexto)
        {
        }
    }
}
