using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUseCidades : RepositorioBase<UseCidades>, IRepUseCidades
    {
        public RepUseCidades(Contexto contexto) : base(contexto)
        {
        }
    }
}
