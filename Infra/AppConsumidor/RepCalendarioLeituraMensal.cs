using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCalendarioLeituraMensal : RepositorioBase<CalendarioLeituraMensal>, IRepCalendarioLeituraMensal
    {
        public RepCalendarioLeituraMensal(Contexto contexto) : base(contexto)
        {
        }

        public Uc RecuperarIdCalendario(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(int codigoCalendario)
        {
            throw new NotImplementedException();
        }
    }
}
