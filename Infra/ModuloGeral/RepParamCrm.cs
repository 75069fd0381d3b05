using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepParamCrm : RepositorioBase<ParamCrm>, IRepParamCrm
    {
        public RepParamCrm(Contexto contexto) : base(contexto)
        {
        }

        public RetInformacoesEmpresaDTO BuscaInformacoesEmpresa()
        {
            throw new NotImplementedException();
        }
    }
}
