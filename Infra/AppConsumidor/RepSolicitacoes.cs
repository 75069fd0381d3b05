using Dominio.AppConsumidor.Solicitacoes;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSolicitacoes : RepositorioBase<Solicitacoes>, IRepSolicitacoes
    {
        public RepSolicitacoes(Contexto contexto) : base(contexto)
        {
        }
    }
}
