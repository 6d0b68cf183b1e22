// Stand-in for the city of Leopoldina's NFS-e web service (ABRASF 2.01 SOAP 1.1): a small working
// server on a loopback prefix that issues, queries and cancels notes, keeping them in memory
// while it runs. It is not the city's software and talks to nothing else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ws_leopoldina
{
    public class ServidorLeopoldina : IDisposable
    {
        private static readonly XNamespace SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace WS = "http://nfse.abrasf.org.br";

        private class Nota
        {
            public string Prestador;
            public string Rps;
            public long Numero;
            public XElement Nfse;
            public XElement Cancelamento;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Nota> notas = new List<Nota>();
        private readonly Dictionary<string, List<Nota>> lotes = new Dictionary<string, List<Nota>>();
        private long sequencia;

        public ServidorLeopoldina(string prefixo)
        {
            listener.Prefixes.Add(prefixo);
        }

        public static void Main(string[] args)
        {
            string prefixo = args.Length > 0 ? args[0] : "http://127.0.0.1:8085/";
            using (ServidorLeopoldina servidor = new ServidorLeopoldina(prefixo))
            {
                servidor.listener.Start();
                Console.WriteLine("ws_leopoldina atendendo em " + prefixo);
                servidor.Atende();
            }
        }

        /// <summary>
        /// Starts listening and answers in a background thread until disposed.
        /// </summary>
        public void Inicia()
        {
            listener.Start();
            new Thread(Atende) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Atende()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed: serving ends.
                    return;
                }

                XElement corpo;
                try
                {
                    XElement request = XDocument.Load(contexto.Request.InputStream).Root.Element(SOAP + "Body").Elements().First();
                    string operacao = request.Name.LocalName.Substring(0, request.Name.LocalName.Length - "Request".Length);
                    string saida = Processa(operacao, request.Element(WS + "nfseDadosMsg").Value).ToString(SaveOptions.DisableFormatting);
                    corpo = new XElement(WS + (operacao + "Response"), new XElement(WS + "outputXML", saida));
                }
                catch (Exception e)
                {
                    contexto.Response.StatusCode = 500;
                    corpo = new XElement(SOAP + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
                }

                byte[] bytes = Encoding.UTF8.GetBytes(new XElement(SOAP + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", SOAP), new XElement(SOAP + "Body", corpo)).ToString(SaveOptions.DisableFormatting));
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
        }

        /// <summary>
        /// Answers one message, in the namespace of the request's message.
        /// </summary>
        private XElement Processa(string operacao, string texto)
        {
            XElement envio = XElement.Parse(texto);
            XNamespace ns = envio.Name.Namespace;
            string raiz = operacao == "RecepcionarLoteRpsSincrono" ? "EnviarLoteRpsSincronoResposta"
                : operacao == "ConsultarNfsePorRps" ? "ConsultarNfseRpsResposta"
                : operacao == "ConsultarNfsePorFaixa" ? "ConsultarNfseFaixaResposta"
                : operacao + "Resposta";
            string prestador = envio.Descendants(ns + "CpfCnpj").First().Elements().First().Value;

            if (!AssinaturasValidas(texto))
                return Erro(ns, raiz, Mensagem(ns, "E01", "Assinatura digital invalida", "Assine a mensagem com o certificado do prestador"));

            switch (operacao)
            {
                case "RecepcionarLoteRpsSincrono":
                    return RecepcionaLote(ns, raiz, envio, prestador);
                case "ConsultarLoteRps":
                    List<Nota> lote;
                    if (!lotes.TryGetValue(prestador + "/" + envio.Element(ns + "Protocolo").Value, out lote))
                        return Erro(ns, raiz, Mensagem(ns, "E86", "Protocolo nao encontrado para o prestador", "Informe o protocolo recebido no envio do lote"));
                    return new XElement(ns + raiz, new XElement(ns + "Situacao", 4), new XElement(ns + "ListaNfse", lote.Select(CompNfse)));
                case "ConsultarNfsePorRps":
                    string rps = ChaveRps(ns, envio.Element(ns + "IdentificacaoRps"));
                    Nota nota = notas.FirstOrDefault(n => n.Prestador == prestador && n.Rps == rps);
                    if (nota == null)
                        return Erro(ns, raiz, Mensagem(ns, "E87", "RPS nao convertido em NFS-e", "Informe um RPS ja enviado"));
                    return new XElement(ns + raiz, CompNfse(nota));
                case "ConsultarNfsePorFaixa":
                    XElement faixa = envio.Element(ns + "Faixa");
                    List<Nota> lista = notas.Where(n => n.Prestador == prestador && n.Numero >= (long)faixa.Element(ns + "NumeroNfseInicial") && n.Numero <= (long)faixa.Element(ns + "NumeroNfseFinal")).ToList();
                    if (lista.Count == 0)
                        return Erro(ns, raiz, Mensagem(ns, "E88", "Nenhuma NFS-e encontrada na faixa", "Informe numeros de NFS-e emitidas"));
                    return new XElement(ns + raiz, new XElement(ns + "ListaNfse", lista.Select(CompNfse)));
                case "CancelarNfse":
                    return Cancela(ns, raiz, envio.Element(ns + "Pedido"), prestador);
            }
            throw new NotSupportedException("Operacao desconhecida: " + operacao);
        }

        /// <summary>
        /// Issues one note per RPS, or rejects the whole lot when an RPS was already issued.
        /// </summary>
        private XElement RecepcionaLote(XNamespace ns, string raiz, XElement envio, string prestador)
        {
            XElement loteRps = envio.Element(ns + "LoteRps");
            List<XElement> listaRps = loteRps.Element(ns + "ListaRps").Elements(ns + "Rps").ToList();
            List<string> chaves = listaRps.Select(r => ChaveRps(ns, r.Descendants(ns + "IdentificacaoRps").First())).ToList();

            XElement[] erros = chaves.Where((chave, i) => chaves.IndexOf(chave) < i || notas.Any(n => n.Prestador == prestador && n.Rps == chave))
                .Select(chave => Mensagem(ns, "E10", "RPS " + chave + " ja informado", "Envie um RPS ainda nao convertido em NFS-e")).ToArray();
            if (erros.Length > 0)
                return Erro(ns, raiz, erros);

            List<Nota> lote = new List<Nota>();
            for (int i = 0; i < listaRps.Count; i++)
            {
                long numero = DateTime.Now.Year * 100000000L + ++sequencia;
                lote.Add(new Nota
                {
                    Prestador = prestador,
                    Rps = chaves[i],
                    Numero = numero,
                    Nfse = new XElement(ns + "Nfse", new XAttribute("versao", "2.01"),
                        new XElement(ns + "InfNfse", new XAttribute("Id", "nfse" + numero),
                            new XElement(ns + "Numero", numero),
                            new XElement(ns + "CodigoVerificacao", Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper()),
                            new XElement(ns + "DataEmissao", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                            new XElement(ns + "DeclaracaoPrestacaoServico", listaRps[i].Elements())))
                });
            }
            notas.AddRange(lote);
            string protocolo = (lotes.Count + 1).ToString();
            lotes[prestador + "/" + protocolo] = lote;

            return new XElement(ns + raiz,
                new XElement(ns + "NumeroLote", loteRps.Element(ns + "NumeroLote").Value),
                new XElement(ns + "DataRecebimento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement(ns + "Protocolo", protocolo),
                new XElement(ns + "ListaNfse", lote.Select(CompNfse)));
        }

        private XElement Cancela(XNamespace ns, string raiz, XElement pedido, string prestador)
        {
            long numero = (long)pedido.Descendants(ns + "Numero").First();
            Nota nota = notas.FirstOrDefault(n => n.Prestador == prestador && n.Numero == numero);
            if (nota == null)
                return Erro(ns, raiz, Mensagem(ns, "E79", "NFS-e nao encontrada", "Informe o numero de uma NFS-e emitida"));
            if (nota.Cancelamento != null)
                return Erro(ns, raiz, Mensagem(ns, "E78", "NFS-e ja cancelada", "Nenhuma acao necessaria"));

            nota.Cancelamento = new XElement(ns + "NfseCancelamento", new XAttribute("versao", "2.01"),
                new XElement(ns + "Confirmacao", pedido, new XElement(ns + "DataHora", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"))));
            return new XElement(ns + raiz, new XElement(ns + "RetCancelamento", nota.Cancelamento));
        }

        private static XElement CompNfse(Nota nota)
        {
            return new XElement(nota.Nfse.Name.Namespace + "CompNfse", nota.Nfse, nota.Cancelamento);
        }

        /// <summary>
        /// An RPS is known by its number, compared as a number, its series and its type.
        /// </summary>
        private static string ChaveRps(XNamespace ns, XElement identificacaoRps)
        {
            return (long)identificacaoRps.Element(ns + "Numero") + "/" + identificacaoRps.Element(ns + "Serie").Value + "/" + identificacaoRps.Element(ns + "Tipo").Value;
        }

        private static XElement Mensagem(XNamespace ns, string codigo, string mensagem, string correcao)
        {
            return new XElement(ns + "MensagemRetorno", new XElement(ns + "Codigo", codigo), new XElement(ns + "Mensagem", mensagem), new XElement(ns + "Correcao", correcao));
        }

        private static XElement Erro(XNamespace ns, string raiz, params XElement[] mensagens)
        {
            return new XElement(ns + raiz, new XElement(ns + "ListaMensagemRetorno", mensagens));
        }

        /// <summary>
        /// Checks every Signature with the key of the certificate in its KeyInfo.
        /// </summary>
        private static bool AssinaturasValidas(string texto)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(texto);
            foreach (XmlElement assinatura in doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl))
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml(assinatura);
                if (!signedXml.CheckSignature())
                    return false;
            }
            return true;
        }
    }
}
