using Dominio.Atendimentos;
using Dominio.Infra;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCrmLogsImpressao : RepositorioBase<CrmLogsImpressao>, IRepCrmLogsImpressao
    {
        public RepCrmLogsImpressao(Contexto contexto) : base(contexto)
        {
        }
    }
}
