using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Xml.Serialization;
using nfsecomum;
using ws_leopoldina;
using Xunit;

/// <summary>
/// One test a job, through IPluginSolucao as the example joins it, against the city's stand-in
/// started on a free loopback port; each also with one harmless mistake the code checks for.
/// </summary>
public class JobTests : IDisposable
{
    private readonly IPluginSolucao plugin = new plugins.plugin_bratevia_leopoldina();
    private readonly ServidorLeopoldina servidor;
    private readonly string url;
    private readonly string primeiraNota = (DateTime.Now.Year * 100000000L + 1).ToString();

    public JobTests()
    {
        // Port 0 lets the system pick a free port; the listener is stopped right after, so that
        // HttpListener can bind the same port.
        TcpListener porta = new TcpListener(IPAddress.Loopback, 0);
        porta.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)porta.LocalEndpoint).Port + "/";
        porta.Stop();
        servidor = new ServidorLeopoldina(url);
        servidor.Inicia();
    }

    public void Dispose()
    {
        servidor.Dispose();
    }

    public static T Le<T>(string operacao)
    {
        // Resolves the file against the current directory, unlike the example's Le, which uses the
        // program's folder.
        using (FileStream arquivo = File.OpenRead(operacao + ".xml"))
            return (T)new XmlSerializer(typeof(T)).Deserialize(arquivo);
    }

    public static string[] Valores(string xml, string nome)
    {
        // Matches by local name in any namespace and in document order, over all descendants. So
        // "Numero" collects both the note number and the RPS number inside the note.
        return XElement.Parse(xml).Descendants().Where(e => e.Name.LocalName == nome).Select(e => e.Value).ToArray();
    }

    private string EnviaLote()
    {
        string resposta = null;
        plugin.BeltaroEnviarLoteRps(Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps"), url, null, ref resposta);
        return resposta;
    }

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

    [Fact]
    public void EnviarLoteRpsDaProtocoloERecusaRpsRepetido()
    {
        string resposta = EnviaLote();
        Assert.Equal(new[] { "1" }, Valores(resposta, "Protocolo"));
        Assert.Single(Valores(resposta, "DataRecebimento"));

        // The same file is sent again; every RPS in it is now known to the server, so the server
        // rejects the whole lot with E10 and issues no protocol.
        resposta = EnviaLote();
        Assert.Empty(Valores(resposta, "Protocolo"));
        Assert.Equal(new[] { "E10", "E10" }, Valores(resposta, "Codigo"));
    }

    [Fact]
    public void EnviarLoteRpsSincronoAssinadoEmiteNotaERepetidoVoltaComMensagens()
    {
        X509Certificate2 certificado = new CertificateRequest("CN=Prestador", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
            .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        nfsetipos.BeltaroEnviarLoteRpsEnvio lote = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRpsSincrono");
        string resposta = null;

        plugin.BeltaroEnviarLoteRpsSincrono(lote, url, certificado, 1, 0, ref resposta);
        Assert.Equal(new[] { "4" }, Valores(resposta, "Situacao"));
        Assert.Equal(new[] { primeiraNota, "00003" }, Valores(resposta, "Numero"));
        Assert.NotEmpty(Valores(resposta, "CodigoVerificacao").Single());
        Assert.Equal(new[] { "2" }, Valores(resposta, "IncentivoFiscal"));

        plugin.BeltaroEnviarLoteRpsSincrono(lote, url, certificado, 1, 0, ref resposta);
        Assert.Equal(new[] { "3" }, Valores(resposta, "Situacao"));
        Assert.Equal(new[] { "E10", "E10" }, Valores(resposta, "Codigo"));
    }

    [Fact]
    public void ConsultarLoteRpsDevolveNotaOuMensagemParaProtocoloDesconhecido()
    {
        EnviaLote();
        nfsetipos.BeltaroConsultarLoteRpsEnvio consulta = Le<nfsetipos.BeltaroConsultarLoteRpsEnvio>("ConsultarLoteRps");
        string resposta = null;

        plugin.BeltaroConsultarLoteRps(consulta, url, null, ref resposta);
        Assert.Equal(new[] { "4" }, Valores(resposta, "Situacao"));
        Assert.Equal(new[] { primeiraNota, "00001" }, Valores(resposta, "Numero"));

        // The server never issued a protocol 99, so it answers E86 with no Situacao; the 3 below
        // comes from the plug-in.
        consulta.ConsultarLoteRpsEnvio.Protocolo = "99";
        plugin.BeltaroConsultarLoteRps(consulta, url, null, ref resposta);
        Assert.Equal(new[] { "3" }, Valores(resposta, "Situacao"));
        Assert.Equal(new[] { "E86" }, Valores(resposta, "Codigo"));
    }

    [Fact]
    public void ConsultarNfseRpsDevolveNotaRegistraRespostaConvertidaEMensagemParaRpsDesconhecido()
    {
        EnviaLote();
        nfsetipos.BeltaroConsultarNfseRpsEnvio consulta = Le<nfsetipos.BeltaroConsultarNfseRpsEnvio>("ConsultarNfseRps");
        string resposta = null;
        StringWriter log = new StringWriter();
        TextWriter erro = Console.Error;
        // The stub Log writes to Console.Error, so redirecting that stream captures what the
        // plug-in logs. The finally block restores the stream for the tests that follow.
        Console.SetError(log);
        try
        {
            plugin.BeltaroConsultarNfseRps(consulta, url, null, ref resposta);
        }
        finally
        {
            Console.SetError(erro);
        }
        Assert.Equal(new[] { primeiraNota, "00001" }, Valores(resposta, "Numero"));
        // The log must hold the label, a CRLF and exactly the reply text the call returned.
        Assert.Contains("RESPOSTA convertida\r\n" + resposta, log.ToString());

        consulta.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = "7";
        plugin.BeltaroConsultarNfseRps(consulta, url, null, ref resposta);
        Assert.Equal(new[] { "E87" }, Valores(resposta, "Codigo"));
    }

    [Fact]
    public void ConsultarNfseDevolveFaixaOuMensagemQuandoVazia()
    {
        EnviaLote();
        nfsetipos.BeltaroConsultarNfseEnvio consulta = Le<nfsetipos.BeltaroConsultarNfseEnvio>("ConsultarNfse");
        consulta.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial = primeiraNota;
        consulta.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal = (long.Parse(primeiraNota) + 1).ToString();
        string resposta = null;

        plugin.BeltaroConsultarNfse(consulta, url, null, ref resposta);
        Assert.Equal(new[] { primeiraNota, "00001" }, Valores(resposta, "Numero"));

        consulta.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial = "1";
        consulta.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal = "2";
        plugin.BeltaroConsultarNfse(consulta, url, null, ref resposta);
        Assert.Equal(new[] { "E88" }, Valores(resposta, "Codigo"));
    }

    [Fact]
    public void CancelarNfseConfirmaONumeroCanceladoERecusaSegundoCancelamento()
    {
        EnviaLote();
        nfsetipos.BeltaroCancelarNfseEnvio cancelamento = Le<nfsetipos.BeltaroCancelarNfseEnvio>("CancelarNfse");
        cancelamento.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = primeiraNota;
        string resposta = null;

        plugin.BeltaroCancelarNfse(cancelamento, url, null, ref resposta);
        Assert.Equal(new[] { primeiraNota }, Valores(resposta, "Numero"));
        Assert.Single(Valores(resposta, "DataHora"));

        // The note already has a Cancelamento, so the server answers E78 and the reply carries no
        // Numero.
        plugin.BeltaroCancelarNfse(cancelamento, url, null, ref resposta);
        Assert.Empty(Valores(resposta, "Numero"));
        Assert.Equal(new[] { "E78" }, Valores(resposta, "Codigo"));
    }
}
