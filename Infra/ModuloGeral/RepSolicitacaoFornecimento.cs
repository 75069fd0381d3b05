using Dominio.Infra;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSolicitacaoFornecimento : RepositorioBase<SolicitacaoFornecimento>, IRepSolicitacaoFornecimento
    {
        public RepSolicitacaoFornecimento(Contexto contexto) : base(contexto)
        {
        }
    }
}
