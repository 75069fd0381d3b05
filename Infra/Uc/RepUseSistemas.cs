/*
 * Reads integration credentials: tokens from UseSistemas rows chosen by fixed Id, and the first
 * agency authentication row. Each method returns null when no matching row exists.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System.Linq;

namespace Infra
{
    public class RepUseSistemas : RepositorioBase<UseSistemas>, IRepUseSistemas
    {
        public RepUseSistemas(Contexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// The document service's (609) integration hash; null when none is stored.
        /// </summary>
        public string RecuperarHashItegracaoDocs()
        {
            return Recuperar().Where(x => x.Id == 609).Select(x => x.Token).FirstOrDefault();
        }

        public RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia()
        {
            // Lowest Id wins when several rows exist; null when the table is empty.
            return Contexto.Set<AutenticacaoExternaAgencia>().OrderBy(x => x.Id)
                .Select(x => new RetAutenticacaoExternaAgenciaDTO { Agencia = x.Agencia, Chave = x.Chave })
                .FirstOrDefault();
        }

        /// <summary>
        /// The commercial system's (505) external token.
        /// </summary>
        public RetTokenExterno RecuperarTokenExterno()
        {
            // Null or empty tokens are skipped, so an empty stored token gives null rather than an
            // empty RetTokenExterno.
            return Recuperar().Where(x => x.Id == 505 && x.Token != null && x.Token != "")
                .Select(x => new RetTokenExterno { Token = x.Token })
                .FirstOrDefault();
        }
    }
}
