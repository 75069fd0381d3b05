namespace Dominio.ModuloGeral
{
    public class Uc
    {
        public long Id { get; set; }
        public int CodigoConsumidor { get; set; }
        public Consumidor Consumidor { get; set; }
        /// <summary>
        /// The unit's monthly reading calendar; null when none is assigned.
        /// </summary>
        public int? CodigoCalendario { get; set; }
    }

    public class Consumidor
    {
        public int Id { get; set; }
        public string Inscricao { get; set; }
        public string Nome { get; set; }
    }
}
