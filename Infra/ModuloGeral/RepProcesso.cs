using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepProcesso : RepositorioBase<Processo>, IRepProcesso
    {
        public RepProcesso(Contexto contexto) : base(contexto)
        {
        }
    }
}
