/*
 * Calls the plug-in's conversion helpers directly, with no server or network. The inputs are fixed
 * XML strings and the same input files that JobTests.Le reads from the current directory.
 */
using System.Linq;
using Xunit;
using plugins;

/// <summary>
/// The rules the jobs rest on: number normalisation, the lot conversion, the numeroNotaPrefeitura
/// setting (integrador_nfse.xml lists 11222333000181 with "s") and the E99 replies.
/// </summary>
public class RegrasTests
{
    /// <summary>
    /// An unqualified reply holding one note: city number 202600000007, RPS 00009 with series A and
    /// type 1, and an emission date without a time.
    /// </summary>
    private const string RESPOSTA_NOTA = "<ConsultarNfseRpsResposta><CompNfse><Nfse><InfNfse><Numero>202600000007</Numero><CodigoVerificacao>ABC</CodigoVerificacao>" +
        "<DataEmissao>2026-12-14</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>00009</Numero><Serie>A</Serie><Tipo>1</Tipo>" +
        "</IdentificacaoRps></Rps></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ConsultarNfseRpsResposta>";

    [Fact]
    public void RetornaNumeroNfseTiraOAnoEOsZeros()
    {
        // The expected results drop the year prefix and the leading zeros, so "202100000123" gives
        // "123". An empty number comes out as "0" rather than empty.
        Assert.Equal("123", plugin_bratevia_leopoldina.retornaNumeroNfse("202100000123"));
        Assert.Equal("45", plugin_bratevia_leopoldina.retornaNumeroNfse("000045"));
        Assert.Equal("0", plugin_bratevia_leopoldina.retornaNumeroNfse(""));
    }

    [Fact]
    public void ConverteEnviarLoteRpsEnvioCompletaNumeroArredondaValoresEInscreveTomadorDaCidade()
    {
        nfsetipos.BeltaroEnviarLoteRpsEnvio lote = JobTests.Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps");
        // Six digits with a leading zero must come back as five, "000012" becoming "00012", while
        // "123456" stays whole.
        lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = "000012";
        lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[1].InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = "123456";
        // The value 10.456 must come out rounded to two places, as 10.46.
        lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.Valores.ValorServicos = 10.456m;

        nfse_leopoldina.tcDeclaracaoPrestacaoServico[] lista = new plugin_bratevia_leopoldina().ConverteEnviarLoteRpsEnvio(lote).LoteRps.ListaRps;

        Assert.Equal(new[] { "00012", "123456" }, lista.Select(r => r.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero));
        Assert.Equal(10.46m, lista[0].InfDeclaracaoPrestacaoServico.Servico.Valores.ValorServicos);
        Assert.Equal(0.05m, lista[0].InfDeclaracaoPrestacaoServico.Servico.Valores.Aliquota);
        // The first borrower lives in the provider's city, the second in another one.
        Assert.Equal("998877", lista[0].InfDeclaracaoPrestacaoServico.TomadorServico.IdentificacaoTomador.InscricaoMunicipal);
        Assert.Null(lista[1].InfDeclaracaoPrestacaoServico.TomadorServico.IdentificacaoTomador.InscricaoMunicipal);
    }

    [Fact]
    public void NumeroNotaPrefeituraMantemONumeroDaCidadeSoParaQuemTemS()
    {
        // 11222333000181 is marked "s", so the city's full number and the RPS number pass through
        // unchanged, and the date-only DataEmissao gains "T00:00:00".
        string nota = plugin_bratevia_leopoldina.MontaCompNfse(RESPOSTA_NOTA, "11222333000181");
        Assert.Equal(new[] { "202600000007", "00009" }, JobTests.Valores(nota, "Numero"));
        Assert.Equal("2026-12-14T00:00:00", JobTests.Valores(nota, "DataEmissao")[0]);
        // A provider that is not marked gets the shortened number, so 202600000007 becomes 7.
        Assert.Equal("7", JobTests.Valores(plugin_bratevia_leopoldina.MontaCompNfse(RESPOSTA_NOTA, "99888777000166"), "Numero")[0]);

        nfsetipos.BeltaroCancelarNfseEnvio cancelamento = JobTests.Le<nfsetipos.BeltaroCancelarNfseEnvio>("CancelarNfse");
        cancelamento.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = "99888777000166";
        // Even with an empty reply, the cancellation built for a provider that is not marked
        // carries Numero "1".
        Assert.Equal("1", JobTests.Valores(plugin_bratevia_leopoldina.MontaRetCancelamento("", cancelamento), "Numero")[0]);
    }

    [Fact]
    public void RespostaQueNaoSeLeViraE99()
    {
        plugin_bratevia_leopoldina plugin = new plugin_bratevia_leopoldina();

        // A Numero without the RPS identification fails inside MontaCompNfse.
        string lote = plugin.ConverteConsultarLoteRpsRespostaOrig("<ConsultarLoteRpsResposta><Numero>1</Numero></ConsultarLoteRpsResposta>", JobTests.Le<nfsetipos.BeltaroConsultarLoteRpsEnvio>("ConsultarLoteRps"));
        // The unreadable reply still yields a ConsultarLoteRps answer, with Situacao 1 and the E99
        // message.
        Assert.Equal(new[] { "1" }, JobTests.Valores(lote, "Situacao"));
        Assert.Equal(new[] { "E99" }, JobTests.Valores(lote, "Codigo"));

        // A root element that is cut off cannot be parsed, and that failure also becomes E99.
        string cancelamento = plugin.ConverteCancelarNfseRespostaOrig("<CancelarNfseResposta>", JobTests.Le<nfsetipos.BeltaroCancelarNfseEnvio>("CancelarNfse"));
        Assert.Equal(new[] { "E99" }, JobTests.Valores(cancelamento, "Codigo"));
    }
}
