/*
 * Small enums shared by domain entities, plus a helper that turns an enum value into display text.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Dominio.Infra
{
    public enum EnumSimNaoNulo
    {
        Nao = 0,
        Sim = 1
    }

    public enum EnumStatusAtendWeb
    {
        Inicio = 1
    }

    public enum EnumOrigemLogsConexao
    {
        AgenciaVirtual = 1
    }

    public enum EnumTipoBeneficio
    {
        Nenhum = 0
    }

    public enum TipoLogsConexao
    {
        [Description("LOGIN")]
        Login = 1
    }

    public static class EnumeradoresHelper
    {
        /// <summary>
        /// Text of an enum value: its Description attribute, else its name.
        /// </summary>
        public static string RecuperarDescricaoEnum<T>(int valor) where T : Enum
        {
            // Enum.GetName returns null for an undefined value, which then comes back as its
            // digits: RecuperarDescricaoEnum<TipoLogsConexao>(2) gives "2".
            var nome = Enum.GetName(typeof(T), valor);
            if (nome == null)
                return valor.ToString();
            // A defined member without the attribute yields its name: EnumSimNaoNulo value 1 gives
            // "Sim", while TipoLogsConexao value 1 gives "LOGIN".
            var descricao = typeof(T).GetField(nome).GetCustomAttribute<DescriptionAttribute>();
            return descricao != null ? descricao.Description : nome;
        }
    }
}
