using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.Usuarios
{
    /// <summary>
    /// Portal account. Inscricao is the CPF/CNPJ, digits only.
    /// </summary>
    public class Usuario
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public DateTime DataCadastro { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// "S" or "N".
        /// </summary>
        public string EmailVerificado { get; set; }
        /// <summary>
        /// "S" or "N".
        /// </summary>
        public string AceitePoliticaPrivacidade { get; set; }
        public EnumSimNao Ativo { get; set; }
        /// <summary>
        /// Last token of type VerificarEmail or AlterarEmail.
        /// </summary>
        public string TokenVerificacaoEmail { get; set; }
        /// <summary>
        /// Last token of type RedefinirSenha.
        /// </summary>
        public string TokenRedefinicaoSenha { get; set; }
    }

    public interface IRepUsuario : IRepositorioBase<Usuario>
    {
        void AlterarEmail(Usuario usuario, string novoEmail);
        /// <summary>
        /// Marks the e-mail verified and saves at once (the caller does not commit).
        /// </summary>
        void AtivarVerificacaoEmail(Usuario usuario);
        /// <summary>
        /// Saves at once (the caller does not commit).
        /// </summary>
        void AtualizarAceitePoliticaPrivacidade(Usuario usuario, string aceitePoliticaPrivacidade);
        /// <summary>
        /// Builds a token with TokenService.GerarToken, stores it on the user for its type and returns it.
        /// </summary>
        string GerarTokenEmail(Usuario usuario, EnumValidacaoToken tipo);
        string RecuperarTokenRedefinirSenha(string email);
        /// <summary>
        /// Units linked to the CPF/CNPJ in the former system.
        /// </summary>
        List<UcsAdicionaisUsuarioDTO> RecuperarUCsAntigaConsumidor(string inscricao);
        void RedefinirSenha(Usuario usuario, string novaSenha);
        /// <summary>
        /// Undoes the e-mail verification and saves at once (the caller does not commit).
        /// </summary>
        void RemoveVerificacaoEmail(Usuario usuario);
    }
}
