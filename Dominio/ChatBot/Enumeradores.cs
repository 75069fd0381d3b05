/*
 * Reconnection kind stored on a chatbot reconnection process: normal or urgent.
 */
namespace Dominio.ChatBot
{
    public enum TipoReligacao
    {
        Normal = 0,
        Urgente = 1
    }
}
