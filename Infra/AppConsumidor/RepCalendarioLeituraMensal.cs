/*
 * Reads monthly reading calendars: one method looks up a unit so its calendar can be found, and
 * another lists that calendar's reading dates in order.
 */
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepCalendarioLeituraMensal : RepositorioBase<CalendarioLeituraMensal>, IRepCalendarioLeituraMensal
    {
        public RepCalendarioLeituraMensal(Contexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Returns the whole unit, or null when no unit has this code, so the caller must check
        /// before reading its calendar.
        /// </summary>
        public Uc RecuperarIdCalendario(long codigoUc)
        {
            return Contexto.Set<Uc>().FirstOrDefault(x => x.Id == codigoUc);
        }

        /// <summary>
        /// The dates come oldest first, and an unknown calendar gives an empty list.
        /// </summary>
        public List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(int codigoCalendario)
        {
            return Recuperar().Where(x => x.CodigoCalendario == codigoCalendario)
                .OrderBy(x => x.DataLeitura)
                .Select(x => new CalendarioLeituraMensalDTO { DataLeitura = x.DataLeitura })
                .ToList();
        }
    }
}
