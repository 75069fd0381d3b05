/*
 * Exposes settings stored for the system records: the documents integration hash, external agency
 * authentication and an external token, each read straight from the repository.
 */
using Dominio.ModuloGeral;
using System;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicUseSistemas : AplicListaBase<UseSistemas, IRepUseSistemas, UseSistemasView>, IAplicUseSistemas
    {
        private readonly IRepUseSistemas _repUseSistemas;

        public AplicUseSistemas(IUnitOfWork unitOfWork, IRepUseSistemas repUseSistemas) : base(unitOfWork, repUseSistemas)
        {
            _repUseSistemas = repUseSistemas;
        }

        /// <summary>
        /// Passes the repository value through without checks.
        /// </summary>
        public string RecuperarHashItegracaoDocs()
        {
            return _repUseSistemas.RecuperarHashItegracaoDocs();
        }

        public RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia()
        {
            return _repUseSistemas.RecuperarAutenticacaoExternaAgencia();
        }

        public RetTokenExterno RecuperarTokenExterno()
        {
            var token = _repUseSistemas.RecuperarTokenExterno();
            // A missing token throws instead of returning null, so callers of
            // RecuperarTokenExterno never receive null.
            if(token == null)
                throw new Exception("Erro ao Recuperar Token externo do comercial.");

            return token;
        }
    }
}
