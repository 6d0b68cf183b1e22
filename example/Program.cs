// The host's part, in short: creates the plug-in as the host does, reads the host's input XML for
// the operation named on the command line and prints the plug-in's reply.
// Usage: example OPERACAO [URL] [CERTIFICADO.pfx SENHA]
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using nfsecomum;

public static class Program
{
    public static void Main(string[] args)
    {
        // The operation name is required: with no arguments, args[0] throws before anything is
        // printed. Any name other than the six case labels below reaches the default branch.
        string operacao = args[0];
        string url = args.Length > 1 ? args[1] : null;
        // A certificate is loaded only when both a path and a password are given, so four or more
        // arguments; with three, args[2] is ignored and every call gets a null certificate. The
        // path is made absolute here, before the current directory changes on the next line, so a
        // relative path still points at the caller's folder.
        X509Certificate2 certificado = args.Length > 3 ? X509CertificateLoader.LoadPkcs12FromFile(Path.GetFullPath(args[2]), args[3]) : null;
        // The host runs from its own folder, where integrador_nfse.xml and nfse_leopoldina.xsd lie.
        Environment.CurrentDirectory = AppContext.BaseDirectory;

        IPluginSolucao plugin = new plugins.plugin_bratevia_leopoldina();
        string versao = null, producao = null, homologacao = null, resposta = null;
        plugin.Versao(ref versao);
        plugin.RetornaURLs(ref producao, ref homologacao);
        Console.WriteLine("Versao: " + versao + "\nProducao: " + producao + "\nHomologacao: " + homologacao);

        // A URL from the command line wins for every operation. Otherwise an Ambiente of "h" picks
        // the homologacao string that RetornaURLs returned, and any other value, null included,
        // picks the producao one.
        Func<string, string> urlDo = ambiente => url ?? (ambiente == "h" ? homologacao : producao);
        switch (operacao)
        {
            case "EnviarLoteRps":
                nfsetipos.BeltaroEnviarLoteRpsEnvio lote = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>(operacao);
                plugin.BeltaroEnviarLoteRps(lote, urlDo(lote.Ambiente), certificado, ref resposta);
                break;
            case "EnviarLoteRpsSincrono":
                nfsetipos.BeltaroEnviarLoteRpsEnvio loteSincrono = Le<nfsetipos.BeltaroEnviarLoteRpsEnvio>(operacao);
                // Passes 1 for tentativas and 0 for intervalo, the same values the tests use.
                plugin.BeltaroEnviarLoteRpsSincrono(loteSincrono, urlDo(loteSincrono.Ambiente), certificado, 1, 0, ref resposta);
                break;
            case "ConsultarLoteRps":
                nfsetipos.BeltaroConsultarLoteRpsEnvio consultaLote = Le<nfsetipos.BeltaroConsultarLoteRpsEnvio>(operacao);
                plugin.BeltaroConsultarLoteRps(consultaLote, urlDo(consultaLote.Ambiente), certificado, ref resposta);
                break;
            case "ConsultarNfseRps":
                nfsetipos.BeltaroConsultarNfseRpsEnvio consultaRps = Le<nfsetipos.BeltaroConsultarNfseRpsEnvio>(operacao);
                plugin.BeltaroConsultarNfseRps(consultaRps, urlDo(consultaRps.Ambiente), certificado, ref resposta);
                break;
            case "ConsultarNfse":
                nfsetipos.BeltaroConsultarNfseEnvio consultaFaixa = Le<nfsetipos.BeltaroConsultarNfseEnvio>(operacao);
                plugin.BeltaroConsultarNfse(consultaFaixa, urlDo(consultaFaixa.Ambiente), certificado, ref resposta);
                break;
            case "CancelarNfse":
                nfsetipos.BeltaroCancelarNfseEnvio cancelamento = Le<nfsetipos.BeltaroCancelarNfseEnvio>(operacao);
                plugin.BeltaroCancelarNfse(cancelamento, urlDo(cancelamento.Ambiente), certificado, ref resposta);
                break;
            default:
                throw new ArgumentException("Operacao desconhecida: " + operacao);
        }
        // Printed as the plug-in left it; if the plug-in never set resposta, this prints an empty
        // line.
        Console.WriteLine(resposta);
    }

    /// <summary>
    /// Reads the host's input file for the operation (OPERACAO.xml beside the program).
    /// </summary>
    public static T Le<T>(string operacao)
    {
        // Reads from the program's folder rather than the current directory. The file's root
        // element must match what XmlSerializer expects for T, or Deserialize throws
        // InvalidOperationException.
        using (FileStream arquivo = File.OpenRead(Path.Combine(AppContext.BaseDirectory, operacao + ".xml")))
            return (T)new XmlSerializer(typeof(T)).Deserialize(arquivo);
    }
}
