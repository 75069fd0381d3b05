using Dominio.Atendimentos.NiveisDeTensao;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCrmNivelDeTensao : RepositorioBase<CrmNivelDeTensao>, IRepCrmNivelDeTensao
    {
        public RepCrmNivelDeTensao(Contexto contexto) : base(contexto)
        {
        }
    }
}
