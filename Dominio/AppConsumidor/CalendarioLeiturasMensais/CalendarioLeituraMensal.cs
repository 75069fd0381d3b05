using System;
using System.Collections.Generic;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    /// <summary>
    /// One reading date of a reading calendar.
    /// </summary>
    public class CalendarioLeituraMensal
    {
        public int Id { get; set; }
        public int CodigoCalendario { get; set; }
        public DateTime DataLeitura { get; set; }
    }

    public class CalendarioLeituraMensalView
    {
    }

    public interface IRepCalendarioLeituraMensal : IRepositorioBase<CalendarioLeituraMensal>
    {
        /// <summary>
        /// The unit, carrying its reading calendar; null when the unit does not exist.
        /// </summary>
        Uc RecuperarIdCalendario(long codigoUc);

        List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(int codigoCalendario);
    }
}
