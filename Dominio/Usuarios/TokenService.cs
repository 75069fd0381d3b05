using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Dominio.Usuarios
{
    /// <summary>
    /// Tokens sent by e-mail: "&lt;user Id&gt;:&lt;type&gt;:&lt;expiry yyyyMMddHHmmss, local time&gt;:&lt;6-digit code&gt;".
    /// VerificarEmail and AlterarEmail tokens are stored in Usuario.TokenVerificacaoEmail,
    /// RedefinirSenha tokens in Usuario.TokenRedefinicaoSenha.
    /// </summary>
    public static class TokenService
    {
        private const char Separador = ':';
        private const string FormatoValidade = "yyyyMMddHHmmss";

        public static readonly TimeSpan ValidadeVerificacaoEmail = TimeSpan.FromHours(24);
        /// <summary>
        /// Short, as the six-digit code alone gives the whole token back.
        /// </summary>
        public static readonly TimeSpan ValidadeRedefinicaoSenha = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Builds a new token; the caller stores it on the user for its type.
        /// </summary>
        public static string GerarToken(Usuario usuario, EnumValidacaoToken tipo)
        {
            if (usuario == null)
            {
                throw new ArgumentNullException(nameof(usuario));
            }

            var validade = tipo == EnumValidacaoToken.RedefinirSenha ? ValidadeRedefinicaoSenha : ValidadeVerificacaoEmail;
            var expiracao = DateTime.Now.Add(validade).ToString(FormatoValidade, CultureInfo.InvariantCulture);
            var codigo = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6", CultureInfo.InvariantCulture);

            return string.Join(Separador, usuario.Id.ToString("D"), tipo.ToString(), expiracao, codigo);
        }

        /// <summary>
        /// True when the token belongs to the user, is of that type, has not expired and is the one
        /// stored on the user. For AutenticarUsuario it only has to be the user's stored verification
        /// token, of any type or age: whether the e-mail was verified is Usuario.EmailVerificado.
        /// </summary>
        public static bool ValidarTokenEmail(Usuario usuario, string token, EnumValidacaoToken tipo)
        {
            if (usuario == null || string.IsNullOrEmpty(token))
            {
                return false;
            }

            var partes = token.Split(Separador);

            if (partes.Length != 4)
            {
                return false;
            }

            Guid idUsuario;
            if (!Guid.TryParse(partes[0], out idUsuario) || idUsuario != usuario.Id)
            {
                return false;
            }

            if (tipo == EnumValidacaoToken.AutenticarUsuario)
            {
                return Iguais(token, usuario.TokenVerificacaoEmail);
            }

            if (partes[1] != tipo.ToString())
            {
                return false;
            }

            DateTime expiracao;
            if (!DateTime.TryParseExact(partes[2], FormatoValidade, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiracao)
                || DateTime.Now > expiracao)
            {
                return false;
            }

            var tokenArmazenado = tipo == EnumValidacaoToken.RedefinirSenha ? usuario.TokenRedefinicaoSenha : usuario.TokenVerificacaoEmail;

            return Iguais(token, tokenArmazenado);
        }

        /// <summary>
        /// True when the code the user typed is the token's code.
        /// </summary>
        public static bool ValidarValorAleatorioToken(string codigo, string token)
        {
            if (string.IsNullOrWhiteSpace(codigo) || string.IsNullOrEmpty(token))
            {
                return false;
            }

            var partes = token.Split(Separador);

            if (partes.Length != 4 || string.IsNullOrEmpty(partes[3]))
            {
                return false;
            }

            return Iguais(codigo.Trim(), partes[3]);
        }

        private static bool Iguais(string a, string b)
        {
            if (a == null || b == null)
            {
                return false;
            }

            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(a), Encoding.UTF8.GetBytes(b));
        }
    }
}
