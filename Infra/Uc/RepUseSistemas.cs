using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUseSistemas : RepositorioBase<UseSistemas>, IRepUseSistemas
    {
        public RepUseSistemas(Contexto contexto) : base(contexto)
        {
        }

        public string RecuperarHashItegracaoDocs()
        {
            throw new NotImplementedException();
        }

        public RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia()
        {
            throw new NotImplementedException();
        }

        public RetTokenExterno RecuperarTokenExterno()
        {
            throw new NotImplementedException();
        }
    }
}
