using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSolicitacoesManUc : RepositorioBase<SolicitacoesManUc>, IRepSolicitacoesManUc
    {
        public RepSolicitacoesManUc(Contexto contexto) : base(contexto)
        {
        }
    }
}
