/*
 * Returns a unit's push notifications exactly as the repository provides them, adding no
 * filtering, wrapping or error handling.
 */
using Dominio.AppConsumidor.Notificacoes;
using System.Collections.Generic;

namespace Aplicacao.AppConsumidor.Notificacoes
{
    public class AplicNotificacao : IAplicNotificacao
    {
        private readonly IRepNotificacoes _notificacoes;

        public AplicNotificacao(IRepNotificacoes notificacoes)
        {
            _notificacoes = notificacoes;
        }

        public List<NotificacoesPush> RecuperaNotificacoes(long codigoUc)
        {
            return _notificacoes.RecuperaNotificacoes(codigoUc);
        }
    }
}
