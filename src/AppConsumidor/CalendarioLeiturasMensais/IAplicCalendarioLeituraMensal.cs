/*
 * Contract for listing monthly reading entries. The implementation treats the parameter as a
 * consumer unit code, not a calendar id.
 */
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.AppConsumidor.CalendarioLeiturasMensais
{
    public interface IAplicCalendarioLeituraMensal : IAplicListaBase<CalendarioLeituraMensalView>
    {
        List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(long idcalendario);
    }
}
