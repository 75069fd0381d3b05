using Dominio.Infra;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepLogConexao : RepositorioBase<LogConexao>, IRepLogConexao
    {
        public RepLogConexao(Contexto contexto) : base(contexto)
        {
        }
    }
}
