using System;
using System.Collections.Generic;

namespace Dominio.Usuarios
{
    public class AlterarEmailDTO
    {
        public string NovoEmail { get; set; }
        public string Token { get; set; }
    }

    public class AtualizarAceitePoliticaPrivacidadeDTO
    {
        public string EmailInscricao { get; set; }
        /// <summary>
        /// "S" or "N".
        /// </summary>
        public string AceitePoliticaPrivacidade { get; set; }
    }

    /// <summary>
    /// Email carries the e-mail or the CPF/CNPJ.
    /// </summary>
    public class EmailDTO
    {
        public string Email { get; set; }
        public EnumValidacaoToken TipoVerificacao { get; set; }
    }

    public class RedefinirSenhaDTO
    {
        public string Token { get; set; }
        public string NovaSenha { get; set; }
    }

    public class TokenETipoDTO
    {
        public string Token { get; set; }
        public EnumValidacaoToken TipoVerificacao { get; set; }
    }

    public class UcsAdicionaisUsuarioDTO
    {
        public long CodigoUc { get; set; }
    }

    public class ValidarAlterarDTO
    {
        public Usuario Usuario { get; set; }
        public string NovoEmail { get; set; }
        public string Token { get; set; }
    }

    public class ValidarCodigoRedefinicaoSenhaDTO
    {
        public string Email { get; set; }
        /// <summary>
        /// The six digits the user typed.
        /// </summary>
        public string Codigo { get; set; }
    }

    /// <summary>
    /// Asks for the services a consumer requested for a unit.
    /// </summary>
    public class RecuperarServicosSolicitadosDTO
    {
        public int CodigoConsumidor { get; set; }
        public long CodigoUc { get; set; }
    }

    public class RetServicosSolicitadosDTO
    {
        public List<ServicoSolicitadoDTO> Servicos { get; set; }
    }

    /// <summary>
    /// One attendance row of RetServicosSolicitadosDTO.
    /// </summary>
    public class ServicoSolicitadoDTO
    {
        public int CodigoAtendimento { get; set; }
        public DateTime DataHora { get; set; }
        public string Descricao { get; set; }
        public string Status { get; set; }
    }
}
