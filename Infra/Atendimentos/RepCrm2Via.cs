using Dominio.Atendimentos;
using Dominio.Infra;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCrm2Via : RepositorioBase<Crm2Via>, IRepCrm2Via
    {
        public RepCrm2Via(Contexto contexto) : base(contexto)
        {
        }
    }
}
