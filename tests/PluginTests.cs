using nfsecomum;
using Xunit;

public class PluginTests
{
    private readonly IPluginSolucao plugin = new plugins.plugin_bratevia_leopoldina();

    [Fact]
    public void VersaoERetornaURLs()
    {
        string versao = null, producao = null, homologacao = null;
        plugin.Versao(ref versao);
        plugin.RetornaURLs(ref producao, ref homologacao);
        Assert.Equal("3", versao);
        Assert.EndsWith("/nfseserv/webservice/servicos", producao);
        Assert.EndsWith("/homologacao/webservice/servicos", homologacao);
    }
}
