/*
 * One reading date of a calendar, as RecuperarTodosPorCalendario returns it.
 */
using System;

namespace Dominio.AppConsumidor.CalendarioLeiturasMensais
{
    public class CalendarioLeituraMensalDTO
    {
        public DateTime DataLeitura { get; set; }
    }
}
