/*
 * Contract for reading the push notifications recorded for one consumer unit.
 */
using Dominio.AppConsumidor.Notificacoes;
using System.Collections.Generic;

namespace Aplicacao.AppConsumidor.Notificacoes
{
    public interface IAplicNotificacao
    {
        List<NotificacoesPush> RecuperaNotificacoes(long codigoUc);
    }
}
