/*
 * Data shapes for user registration, authentication (password, social and chatbot), the
 * authentication result and client IP and machine details.
 */
using Dominio.Usuarios;
using System;
using System.Collections.Generic;


namespace Aplicacao.Usuarios
{
    public class InserirUsuarioDTO
    {
        public string Nome { get; set; }
        public string Email { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Senha { get; set; }
        /// <summary>
        /// EmailVerificado and AceitePoliticaPrivacidade are text flags. When either is null,
        /// UsuariosMapper.Novo stores "N".
        /// </summary>
        public string EmailVerificado { get; set; }
        public string AceitePoliticaPrivacidade { get; set; }
    }

    public class AutenticarDTO
    {
        public string EmailInscricao { get; set; }
        public string Senha { get; set; }
    }
    /// <summary>
    /// Has the same two fields as AutenticarDTO. A separate type lets the social login flow have
    /// its own signature.
    /// </summary>
    public class AutenticarSocialDTO
    {
        public string EmailInscricao { get; set; }
        public string Senha { get; set; }
    }
    /// <summary>
    /// The chatbot identifies a user by unit code plus Inscricao instead of by email and password.
    /// </summary>
    public class AutenticarChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Inscricao { get; set; }
    }
    public class RetAutenticarDTO
    {
        public Guid Id { get; set; }
        public string Nome { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Holds the unit codes linked to the authenticated user.
        /// </summary>
        public List<long> ListaUc { get; set; }
    }

    public class DadosIpEMAquinaDTO
    {
        public string Ip { get; set; }
        public string Maquina { get; set; }
    }

}
