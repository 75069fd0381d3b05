namespace Dominio.ModuloGeral
{
    public class Uc
    {
        public long Id { get; set; }
        public int CodigoConsumidor { get; set; }
        public Consumidor Consumidor { get; set; }
    }

    public class Consumidor
    {
        public int Id { get; set; }
        public string Inscricao { get; set; }
        public string Nome { get; set; }
    }
}
