using System;
using System.Globalization;
using System.Security.Cryptography;

namespace Dominio.Usuarios
{
    /// <summary>
    /// Tokens sent by e-mail: "&lt;user Id&gt;:&lt;type&gt;:&lt;expiry yyyyMMddHHmmss, local time&gt;:&lt;6-digit code&gt;".
    /// VerificarEmail and AlterarEmail tokens are stored in Usuario.TokenVerificacaoEmail,
    /// RedefinirSenha tokens in Usuario.TokenRedefinicaoSenha.
    /// </summary>
    public static class TokenService
    {
        private const string FormatoValidade = "yyyyMMddHHmmss";

        /// <summary>
        /// Builds a new token; the caller stores it on the user for its type. A password-reset token
        /// lasts 30 minutes, as its six-digit code alone gives it back; the others 24 hours.
        /// </summary>
        public static string GerarToken(Usuario usuario, EnumValidacaoToken tipo)
        {
            var validade = tipo == EnumValidacaoToken.RedefinirSenha ? TimeSpan.FromMinutes(30) : TimeSpan.FromHours(24);
            var expiracao = DateTime.Now.Add(validade).ToString(FormatoValidade, CultureInfo.InvariantCulture);
            var codigo = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");

            return string.Join(":", usuario.Id.ToString("D"), tipo.ToString(), expiracao, codigo);
        }

        /// <summary>
        /// True when the token belongs to the user, is of that type, has not expired and is the one
        /// stored on the user. For AutenticarUsuario it only has to be the user's stored verification
        /// token, of any type or age: whether the e-mail was verified is Usuario.EmailVerificado.
        /// </summary>
        public static bool ValidarTokenEmail(Usuario usuario, string token, EnumValidacaoToken tipo)
        {
            var partes = (token ?? "").Split(':');

            if (partes.Length != 4 || partes[0] != usuario.Id.ToString("D"))
            {
                return false;
            }

            if (tipo == EnumValidacaoToken.AutenticarUsuario)
            {
                return token == usuario.TokenVerificacaoEmail;
            }

            DateTime expiracao;
            if (partes[1] != tipo.ToString()
                || !DateTime.TryParseExact(partes[2], FormatoValidade, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiracao)
                || DateTime.Now > expiracao)
            {
                return false;
            }

            return token == (tipo == EnumValidacaoToken.RedefinirSenha ? usuario.TokenRedefinicaoSenha : usuario.TokenVerificacaoEmail);
        }

        /// <summary>
        /// True when the code the user typed is the token's code.
        /// </summary>
        public static bool ValidarValorAleatorioToken(string codigo, string token)
        {
            var partes = (token ?? "").Split(':');

            return partes.Length == 4 && !string.IsNullOrWhiteSpace(codigo) && codigo.Trim() == partes[3];
        }
    }
}
