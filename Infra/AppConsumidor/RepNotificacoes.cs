/*
 * Reads the push notifications stored for one unit, newest first, as tracked entities rather than
 * DTOs.
 */
using Dominio.AppConsumidor.Notificacoes;
using Seldavio.NetCore.Infra.Base;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepNotificacoes : RepositorioBase<NotificacoesPush>, IRepNotificacoes
    {
        public RepNotificacoes(Contexto contexto) : base(contexto)
        {
        }

        public List<NotificacoesPush> RecuperaNotificacoes(long codigoUc)
        {
            return Recuperar().Where(x => x.CodigoUc == codigoUc).OrderByDescending(x => x.DataHora).ToList();
        }
    }
}
