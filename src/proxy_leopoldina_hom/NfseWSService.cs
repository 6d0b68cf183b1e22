namespace proxy_leopoldina_hom
{
    /// <summary>
    /// Cliente do ambiente de homologação: o mesmo serviço, apontado pela Url que o plugin define.
    /// </summary>
    public class NfseWSService : proxy_leopoldina.NfseWSService
    {
    }
}
