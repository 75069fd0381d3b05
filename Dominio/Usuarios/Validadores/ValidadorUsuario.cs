/*
 * Checks a new account and an e-mail change before they are saved, throwing a plain Exception
 * whose Portuguese message names the first rule that failed. Insertion checks the required fields
 * in a fixed order, then looks for an active account that already holds the same e-mail or the
 * same digit-only CPF/CNPJ. An e-mail change only needs a non-blank new address that no other
 * active account uses. Both duplicate checks read through the repository's Recuperar, so inactive
 * accounts never block.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Dominio.Usuarios.Validadores
{
    public interface IValidadorUsuario
    {
        void ValidarInserir(Usuario usuario);
        void ValidarAlterar(ValidarAlterarDTO dto);
    }

    /// <summary>
    /// Refuses, with an Exception, sign-ups and e-mail changes that are incomplete or clash with an
    /// active account.
    /// </summary>
    public class ValidadorUsuario : IValidadorUsuario
    {
        private readonly IRepUsuario _repUsuario;

        public ValidadorUsuario(IRepUsuario repUsuario)
        {
            _repUsuario = repUsuario;
        }

        public void ValidarInserir(Usuario usuario)
        {
            if (string.IsNullOrWhiteSpace(usuario.Nome))
            {
                throw new Exception("Informe o nome.");
            }

            if (string.IsNullOrWhiteSpace(usuario.Email))
            {
                throw new Exception("Informe o e-mail.");
            }

            // Punctuation is stripped before the empty test, so "123.456.789-09" becomes
            // "12345678909", and an input of only dots and dashes counts as missing.
            var inscricao = SomenteDigitos(usuario.Inscricao);

            if (inscricao.Length == 0)
            {
                throw new Exception("Informe o CPF/CNPJ.");
            }

            if (string.IsNullOrWhiteSpace(usuario.Senha))
            {
                throw new Exception("Informe a senha.");
            }

            // No id is excluded here, so any active account with this e-mail, in any letter case
            // or with extra spaces, blocks the sign-up.
            if (EmailEmUsoPorContaAtiva(usuario.Email, null))
            {
                throw new Exception("Já existe um cadastro ativo com este e-mail.");
            }

            // Stored CPF/CNPJ are digits only (AplicUsuario.Inserir strips the rest).
            if (_repUsuario.Recuperar().Any(x => x.Ativo == EnumSimNao.Sim && x.Inscricao == inscricao))
            {
                throw new Exception("Já existe um cadastro ativo com este CPF/CNPJ.");
            }
        }

        public void ValidarAlterar(ValidarAlterarDTO dto)
        {
            if (string.IsNullOrWhiteSpace(dto.NovoEmail))
            {
                throw new Exception("Informe o novo e-mail.");
            }

            // The user's own Id is excluded, so submitting the address already on the account
            // passes.
            if (EmailEmUsoPorContaAtiva(dto.NovoEmail, dto.Usuario.Id))
            {
                throw new Exception("Este e-mail já é usado por outro cadastro ativo.");
            }
        }

        /// <summary>
        /// Compares e-mails without case or surrounding spaces.
        /// </summary>
        private bool EmailEmUsoPorContaAtiva(string email, Guid? exceto)
        {
            // Both validators reject a blank address before this point, so Trim is never called on
            // null from them.
            var emailNormalizado = email.Trim().ToUpper();

            var query = _repUsuario.Recuperar().Where(x => x.Ativo == EnumSimNao.Sim && x.Email.Trim().ToUpper() == emailNormalizado);

            if (exceto.HasValue)
            {
                var id = exceto.Value;
                query = query.Where(x => x.Id != id);
            }

            return query.Any();
        }

        private static string SomenteDigitos(string valor)
        {
            // Null becomes an empty string, so the caller's length test reports it as a missing
            // CPF/CNPJ.
            return valor == null ? string.Empty : Regex.Replace(valor, "[^\\d]", "");
        }
    }
}
